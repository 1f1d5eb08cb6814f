/*
 * Test holder of two identity structs: Start fixes its own ID, and ReceiveOtherData copies only
 * another player's GlobalPlayerID into myOtherIdentity.
 */
using UnityEngine;

public class TestPlayer : MonoBehaviour
{
    public TestGlobalPlayerStruct myIdentity;
    [SerializeField]
    private string ID;

    public TestGlobalPlayerStruct myOtherIdentity;
    [SerializeField]
    private string oID;
    [SerializeField]
    private string oCore;
    void Start()
    {
        ID = myIdentity.GlobalPlayerID = "PlayerOne";
        // oID and oCore are read once in Start, so later ReceiveOtherData calls do not change
        // them.
        oID = myOtherIdentity.GlobalPlayerID;
        oCore = myOtherIdentity.core;
    }

    public void ReceiveOtherData(TestGlobalPlayerStruct values)
    {
        myOtherIdentity.GlobalPlayerID = values.GlobalPlayerID;
    }
}
