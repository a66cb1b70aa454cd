/*
 * Plays NPC dialogue lines in a TextMeshPro text, typing each line one character at a time.
 * Pressing Space starts the coroutine while trigger.isIn is set. The isSpeaking flag keeps a
 * second press from starting another run before the first one ends.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public class Structure : MonoBehaviour
{
    [Header("DIALOGUE !")]
    public string[] dialogues;
    public TextMeshPro dialogueText;
    public bool isSpeaking;
    public float timePerText;
    public float speedText;
    public float readingTime;
    public List<char> showingText;
    [Header ("Autres")]
    public GameObject[] listObjects;
    public GameObject textUI;
    public Trigger trigger;

    void Start()
    {
        // Start replaces any Inspector values with these ten lines and ten empty object slots.
        dialogues = new string[10] {"hello", "comment va", "prend cette quête", "achete un coca", "2.50€ la recompense", "oh nice !", "tieng", "cimer, vive la Ubérique !", "j'investie", "++" };
        listObjects = new GameObject[10];
        showingText = new List<char>();
        textUI.SetActive(false);    
    }

    /// <summary>
    /// Update passes timePerText as the pause between lines, speedText as the delay per character,
    /// and readingTime as the time each full line stays shown.
    /// </summary>
    IEnumerator Dialogue(float tempsEntreDialogue = 0.0f, float vistesseEcriture = 0.0f, float tempsLecture = 0.0f)
    {
        if (isSpeaking) { Debug.Log("peut pas frere"); yield break; } 
        dialogueText.text = null;
        isSpeaking = true;
        for (int d = 0; d < dialogues.Length; d++)
        {
            showingText = dialogues[d].ToList();
            // Adds one character per wait, so a 5-character line with a 0.1 delay takes 0.5 s to
            // type before the reading pause.
            for (int c = 0; c < showingText.Count; c++)
            {
                showingText = dialogues[d].ToList();
                dialogueText.text += showingText[c];
                yield return new WaitForSeconds(vistesseEcriture);
            }
            yield return new WaitForSeconds(tempsLecture);
            showingText.Clear();
            dialogueText.text = null;
            yield return new WaitForSeconds(tempsEntreDialogue);
        }
        Debug.Log("terminer");
        // When every line is done, the text shows "..." and isSpeaking is cleared, so a later
        // Space press can start the dialogue again.
        dialogueText.text = "...";
        isSpeaking = false;
    }

    void Update()
    {
            if (Input.GetKeyDown(KeyCode.Space) && trigger.isIn)
            {
                StartCoroutine(Dialogue( timePerText, speedText, readingTime));

            }
    }

}
