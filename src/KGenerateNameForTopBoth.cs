using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
public class KGenerateNameForTopBoth : MonoBehaviour
{
    public List<string> names;
    public string[] lines;
    string TheNameToDisplay;
    Text nameText;

    // Start is called before the first frame update
    void Start()
    {
        nameText = GetComponent<Text>();
        TextAsset txts = Resources.Load<TextAsset>("OurListOfNames");
        // One entry per line of the text asset; empty lines (a trailing newline) and the "\r" of
        // CRLF endings give no entry.
        string[] arrayLine = txts.text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        TheNameToDisplay = arrayLine[UnityEngine.Random.Range(0, arrayLine.Length)];
        



}

    // Update is called once per frame
    void Update()
    {
        // The name shows only while a target is tracked; KTrackGameObject copies this text onto
        // the target's name.
        if (GetComponent<KTrackGameObject>().TrackObject!=null)
        {
            nameText.text = TheNameToDisplay;
        }
        else
        {
            nameText.text = string.Empty;
        }
    }
}
