/*
 * Types the Codes text into a UI Text one character at a time, as a background for the main menu.
 * Start clears the text and turns the two-character sequences \n and \t into a real newline and
 * tab. Update counts frames and adds the next character each time the count reaches Delay.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.scenes.main_menu_scene.scripts
{
    public class BackgroundCodeWriting : MonoBehaviour
    {
        public Text CodeText;

        public string Codes;
        public int Delay;
        public int currentTick;
        public int CurrentCodeChar;

        // Use this for initialization
        void Start()
        {
            if (CodeText == null)
            {
                CodeText = GetComponent<Text>();
            }
            currentTick = 0;
            CurrentCodeChar = 0;
            CodeText.text = string.Empty;
            string correctstring = Codes.Replace(@"\n", "\n");
            correctstring = correctstring.Replace(@"\t", "\t");
            Codes = correctstring;
        }

        // Update is called once per frame
        void Update()
        {
            ++currentTick;
            // The counter resets whenever it reaches Delay, so a Delay of 3 writes one character
            // every third frame. The counter starts at 1, so a Delay of 0 or less is never matched
            // and nothing gets written.
            if (currentTick == Delay)
            {
                currentTick = 0;
                WriteNewChar();
            }
        }

        private void WriteNewChar()
        {
            // Stops quietly once every character has been written.
            if (CurrentCodeChar >= Codes.Length)
            {
                return;
            }
            CodeText.text += Codes[CurrentCodeChar];
            ++CurrentCodeChar;
        }
    }
}
