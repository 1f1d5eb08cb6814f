/*
 * Pushes test identity values into the TestPlayer component on the same GameObject once, at start.
 */
using UnityEngine;


public struct TestGlobalPlayerStruct
{
    public string GlobalPlayerID { get; set; }
    public string core { get; set; }
}

public class ChangeTest : MonoBehaviour
{
    public TestGlobalPlayerStruct valuegiver;
    // Start is called before the first frame update
    void Start()
    {
        gameObject.GetComponent<TestPlayer>().myIdentity.core = "Forest";
        valuegiver.core = "4";
        valuegiver.GlobalPlayerID = "9";
        // The struct is passed by value, and ReceiveOtherData keeps only its GlobalPlayerID, so
        // core "4" goes nowhere.
        gameObject.GetComponent<TestPlayer>().ReceiveOtherData(valuegiver);
    }
}
