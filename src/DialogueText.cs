/*
 * Types one sentence at a time into a UI Text, adding a character every typingSpeed seconds;
 * NextTest clears the text and restarts typing with the next sentence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogueText : MonoBehaviour
{
    public Text dialogueText;
    public string[] sentences;
    private int index;

    public float typingSpeed;


    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Type());
    }

    IEnumerator Type()
    {
        foreach (char c in sentences[index].ToCharArray())
        {
            dialogueText.text += c;
            yield return new WaitForSeconds(typingSpeed);
        }
    }

    public void NextTest()
    {
        // On the last sentence nothing happens. StopAllCoroutines ends the typing still running,
        // so two coroutines don't append to the same text.
        if (index < sentences.Length - 1)
        {
           
            index++;
            dialogueText.text = "";
            StopAllCoroutines();
            StartCoroutine(Type());
        }
    }
}
