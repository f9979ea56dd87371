/*
 * Shows dialogue as a typewriter in a TextMeshPro, one letter at a time with a rising blip sound,
 * and reacts to the O and P keys. SetMessage fills Sentences and sets Selected from an object's
 * name and tag, then starts Type on Sentences[Index]. Update treats a display that equals the
 * current sentence as finished. O on a finished line advances, or on the last line acts on
 * Selected and ends the dialogue; O on an unfinished line sets Wait to 0 so the rest types without
 * delay. Vendor and stat prompts answer with a fixed reply that O then closes. EndDialogue and
 * EndStat clear the shared Index, Wait and text, hide the parent object and return control to the
 * player or the menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class DialogueController : MonoBehaviour
{
    public TextMeshPro TextDisplay;
    public List<string> Sentences;
    public string CurrentLetter;
    public int Index;
    float DefaultWait = 0.05f;
    float CommaWait = 0.5f;
    /// <summary>
    /// Delay after each typed letter, shared by every typing coroutine; Update sets it to 0 to
    /// skip, and Type then leaves it at 0 for the rest of the sentence.
    /// </summary>
    float Wait = 0.05f;
    /// <summary>
    /// Sugar price of the vendor's skill, the same 1500 quoted in the prompt line.
    /// </summary>
    int Cost = 1500;
    public AudioSource CharacterSound;
    /// <summary>
    /// Set once the vendor skill is bought; from then on Vendor1 gets VendorEnd1 and VendorEnd2, O
    /// on the last line just ends the dialogue, and P does nothing.
    /// </summary>
    bool Decision;
    public string Selected;
    /// <summary>
    /// Each flag makes the first talk with that character or object call SetCompletion once; later
    /// talks skip it.
    /// </summary>
    bool FormanCheck, VictoriaCheck, Vendor1Check, RadioCheck, CalendarCheck;

    #region Messages
        /// <summary>
        /// Update compares the displayed text with these strings to tell when a vendor or stat
        /// reply has finished typing.
        /// </summary>
        public string VendorYes = "Here you go, enjoy";
        public string VendorNo = "You will regret it...";
        public string VendorSugar = "Seems you need more sweetness buddy";
        public string VendorEnd1 = "I have nothing more to teach you";
        public string VendorEnd2 = "Go out, find the answers";
        public string StatNo = "Maybe I should use it for something else";
    #endregion
    #region Text
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.O))
                {
                    // O closes a fully typed vendor reply or stat refusal here. After EndDialogue
                    // or EndStat clear the text and Index, the check below compares an empty
                    // display with Sentences[0] and falls to the skip branch, leaving Wait at 0
                    // until SetMessage or StartDialogue resets it.
                    if (TextDisplay.text == VendorYes || TextDisplay.text == VendorNo || TextDisplay.text == VendorSugar) 
                    { 
                        EndDialogue(); 
                    } else if (TextDisplay.text == StatNo) 
                    { 
                        EndStat(); 
                    }
                    // The display equals the current sentence only after Type has appended every
                    // letter, so this test separates finished lines from lines still typing.
                    if (TextDisplay.text == Sentences[Index])
                    {
                        if(Index == Sentences.Count - 1)
                        {
                            // On the last line, Selected picks the follow-up. Vendor1 buys if
                            // PlayerSugar covers Cost and otherwise types VendorSugar; each other
                            // listed key ends the dialogue and triggers its world or player
                            // action; unlisted keys, and Vendor1 after a purchase, only end it.
                            if(Selected == "Vendor1" && Decision == false)
                            {
                                if(MENU_Controller.Instance.PlayerSugar >= Cost)
                                {
                                    // Sugar is taken, the skill learnt and Decision set before the
                                    // reply types, so a second O during the reply only skips it
                                    // and cannot buy twice.
                                    MENU_Controller.Instance.UpdateSugar("Substract", Cost);
                                    Decision = true;
                                    FIGHT_Controller.Instance.LearnSkill("Fang");
                                    NextYes();
                                    MENU_Controller.Instance.SetCompletion();
                                } else 
                                {
                                    NextSugar();
                                }
                            } else if (Selected == "Stat") {
                                // EndStat returns the player to MENU mode and sets the menu's
                                // MASTER flag before StatConfirm runs.
                                EndStat();
                                MENU_Controller.Instance.StatConfirm();
                            } else if (Selected == "Ladder") {
                                EndDialogue();
                                WORLD_Controller.Instance.Hide("Ladder");
                                WORLD_Controller.Instance.Show("END");
                            } else if (Selected == "ElectricBox") {
                                EndDialogue();
                                WORLD_Controller.Instance.Hide("ElectricBox");
                                PLAYER_Controller.Instance.EnterElectricBox();
                            } else if (Selected == "DigitalDevice") {
                                EndDialogue();
                                WORLD_Controller.Instance.Hide("DigitalDevice");
                                PLAYER_Controller.Instance.EnterDigitalDevice();
                            } else if (Selected == "?") {
                                WORLD_Controller.Instance.Hide("IntroMessageCover");
                                EndDialogue();
                            } else if (Selected == "Enemy") {                                
                                EndDialogue();
                                PLAYER_Controller.Instance.EnterFight();
                            } else if (Selected == "Sticker") {                                
                                EndDialogue();
                                WORLD_Controller.Instance.Audio("Sticker");
                            } else if (Selected == "Sugar") {                                
                                EndDialogue();
                                PLAYER_Controller.Instance.ToggleObject();
                            } else {
                                EndDialogue();
                            }
                        } 
                        else 
                        {                
                            // The next line starts at the normal delay even if the previous line
                            // was skipped.
                            Wait = DefaultWait;
                            NextSentence();
                        }
                    } else {
                        // O on a line still typing sets the delay to 0, so the running coroutine
                        // finishes the line without pauses.
                        Wait = 0f;
                    }
                } 
            
            else if (Input.GetKeyDown(KeyCode.P))
            {
                // P acts only on the fully typed last line, and only for an unbought vendor offer
                // or a stat prompt, where it types the matching refusal.
                if (TextDisplay.text == Sentences[Index])
                {
                    if(Index == Sentences.Count - 1)
                    {
                        if (Selected == "Vendor1" && Decision == false) { NextNo("Vendor1"); }
                        if (Selected == "Stat") { NextNo("Stat"); }                        
                    }
                }
            }
        }
        /// <summary>
        /// Sentences is rebuilt here, but Index and the displayed text are not reset; Type appends
        /// to the display and reads Sentences[Index], so both must already be cleared, as
        /// EndDialogue, EndStat and StartDialogue leave them.
        /// </summary>
        public void SetMessage(string Name, string Tag) {
            Sentences.Clear();
            Wait = DefaultWait;
            // Name is matched first, then Tag, so a matching tag overrides Selected and appends
            // its lines after any from the name; if neither matches, Sentences stays empty and
            // Type's Sentences[Index] throws.
            switch(Name) {
                case "?":
                    Selected = "?";
                    Sentences.Add("...");
                    Sentences.Add("...");
                    Sentences.Add("Hey buddy, wake up");
                    Sentences.Add("You seem smarter than the others");
                    Sentences.Add("You may be suitable for the job");
                    Sentences.Add("SEEK A WAY OUT!");
                    Sentences.Add("I will be waiting for you outside");
                    Sentences.Add("Do not let me down");
                    Sentences.Add("See you later");
                    Sentences.Add("...");
                    break;

                case "Vendor1":
                    Selected = "Vendor1";
                    if(Vendor1Check == false) { Vendor1Check = true; MENU_Controller.Instance.SetCompletion(); }
                    if(Decision == false) {                        
                        Sentences.Add("For a resonable amount of sugar");
                        Sentences.Add("I can teach you some cool stuff");
                        Sentences.Add("Interested? (Cost: 1500 Sugar) O: Yes P:No"); 
                    } else if (Decision == true) {                        
                        Sentences.Add(VendorEnd1);
                        Sentences.Add(VendorEnd2);
                    }
                    break;

                case "Stat":
                    Selected = "Stat";
                    Sentences.Add("Do I spend my sugar on this? O: Yes P:No");
                    break;
                
                case "Ladder":
                    Selected = "Ladder";
                    Sentences.Add("I feel a slighty warm breeze coming from above");
                    Sentences.Add("The unknown awaits me");
                    Sentences.Add("...");
                    break;
                
                case "Forman":
                    Selected = "Forman";
                    if(FormanCheck == false) { FormanCheck = true; MENU_Controller.Instance.SetCompletion(); }
                    Sentences.Add("No more wood sticks around here, the ones I have should be enough");
                    Sentences.Add("Unfortunately, no flowers to be found");
                    Sentences.Add("If I leave now...");
                    Sentences.Add("I will arrive before the end of the month...");
                    Sentences.Add("Oh!");
                    Sentences.Add("Pardon me");
                    Sentences.Add("I was so mesmerized doing my job that I have not introduced myself properly");
                    Sentences.Add("I am Forman");
                    Sentences.Add("By the way...");
                    Sentences.Add("Did you know that things with perfect symmetry appear more beautiful?");
                    break;
                
                case "Victoria":
                    Selected = "Victoria";
                    if(VictoriaCheck == false) { VictoriaCheck = true; MENU_Controller.Instance.SetCompletion(); }
                    Sentences.Add("Ow sweetie, can you do me a favour?");
                    Sentences.Add("The batteries of the radio are about to run out");
                    Sentences.Add("Above there is a golden mole");
                    Sentences.Add("Tell him that Victoria needs new batteries");
                    Sentences.Add("Thank you sweetheart");
                    Sentences.Add("But keep in mind, that only the real ones can pass the tests");
                    break;
                
                case "Radio":
                    Selected = "Radio";
                    if(RadioCheck == false) { RadioCheck = true; MENU_Controller.Instance.SetCompletion(); }
                    Sentences.Add("What a piece of junk");
                    Sentences.Add("It does not even work properly");
                    Sentences.Add("I like it");
                    break;
                
                case "Calendar":
                    Selected = "Calendar";
                    if(CalendarCheck == false) { CalendarCheck = true; MENU_Controller.Instance.SetCompletion(); }
                    Sentences.Add("I have a feeling that something special has to happen today");
                    Sentences.Add("But I can not remember what");
                    break;
                
                case "DigitalDevice":
                    Selected = "DigitalDevice";
                    Sentences.Add("Looks like some kind of digital device");
                    Sentences.Add("There is a note with a bunch of random numbers");
                    Sentences.Add("So locked huh? We will see about that");
                    Sentences.Add("I will get to the root of the matter");
                    break;
                
                case "SolvedDigitalDevice":
                    Selected = "SolvedDigitalDevice";
                    Sentences.Add("Gotcha!");
                    // The solved variants show their object through WORLD_Controller as soon as
                    // the lines are set up, before any typing.
                    WORLD_Controller.Instance.Show("DigitalDevice");
                    break;

                case "SolvedDD":
                    Selected = "SolvedDD";
                    Sentences.Add("Easy");
                    break;
                
                case "ElectricBox":
                    Selected = "ElectricBox";
                    Sentences.Add("Cough cough cough");
                    Sentences.Add("It is SO dusty in here");
                    Sentences.Add("This cable does not seem to make contact");                    
                    Sentences.Add("Perhaps by removing the dust I can make it work");
                    break;
                
                case "SolvedElectricBox":
                    Selected = "SolvedElectricBox";
                    Sentences.Add("I think that should work");
                    WORLD_Controller.Instance.Show("ElectricBox");
                    MENU_Controller.Instance.SetCompletion();
                    break;
            }
            switch(Tag) {
                case "Chest":
                    Selected = "Chest";
                    // Chest lines depend on Name: Available announces the 750 sugar and calls
                    // SetCompletion, NotAvailable says the chest is locked, and any other name
                    // adds nothing.
                    switch(Name) {
                        case "Available":
                            Sentences.Add("!");
                            Sentences.Add("Great, I have found some sugar (+750)");
                            MENU_Controller.Instance.SetCompletion();
                            break;
                        case "NotAvailable":
                            Sentences.Add("The chest is locked");
                            Sentences.Add("I need to find something to open it");
                            break;
                    }
                    break;
                
                case "Key":
                    Selected = "Key";
                    Sentences.Add("Mmmmmm...");
                    Sentences.Add("This should fit somewhere");
                    MENU_Controller.Instance.SetCompletion();
                    break;

                case "Sticker":
                    Selected = "Sticker";
                    Sentences.Add("This is nice, I will take it with me");
                    MENU_Controller.Instance.SetCompletion();
                    break;

                case "AirVent":
                    Selected = "AirVent";
                    Sentences.Add("A slight breeze...");
                    Sentences.Add("I can also vaguely hear the noise of some thugs");
                    Sentences.Add("They appear to be underneath");
                    break;
                
                case "Enemy":
                    Selected = "Enemy";
                    Sentences.Add("!");
                    Sentences.Add("Give up");
                    break;
                case "Sugar":
                    Selected = "Sugar";
                    switch(Name.Substring(0,1)) {
                        case "+":
                            Sentences.Add("Now I have " + Name.Substring(1, Name.Length - 1) + " more sugar");
                            break;
                        case "-":                            
                            Sentences.Add("Now I have 25 less sugar");
                            break;
                        case "0":
                            Sentences.Add("Well, there was not much to lose");
                            break;
                    }
                    break;
            }
            StartCoroutine(Type());
        }
        IEnumerator Type() {
            // Each letter is appended and its blip played, then pitch rises by 0.25; a space
            // resets pitch to 1, so after a space the letters of "abc" play at 1, 1.25 and 1.5.
            foreach(char Letter in Sentences[Index].ToCharArray()) {
                TextDisplay.text += Letter;
                CurrentLetter = Letter.ToString();
                CharacterSound.PlayOneShot(CharacterSound.clip);
                CharacterSound.pitch += .25f;                
                // A comma lengthens the pause to CommaWait and other letters restore DefaultWait,
                // but only while Wait is nonzero, so a skipped line stays at 0; a space keeps the
                // current delay.
                if (CurrentLetter == "," && Wait != 0f) {
                    Wait = CommaWait;
                } else if (CurrentLetter == " "){
                    CharacterSound.pitch = 1;
                } else if (Wait != 0f) {
                    Wait = DefaultWait;
                }
                yield return new WaitForSeconds(Wait);
            }
        }
        /// <summary>
        /// Same typewriter as Type, but fed the fixed VendorYes text instead of a sentence.
        /// </summary>
        IEnumerator BuySkill() {
            foreach(char Letter in VendorYes.ToCharArray()) {
                TextDisplay.text += Letter;
                CurrentLetter = Letter.ToString();
                CharacterSound.PlayOneShot(CharacterSound.clip);
                CharacterSound.pitch += .25f;
                if (CurrentLetter == "," && Wait != 0f) {
                    Wait = CommaWait;
                } else if (CurrentLetter == " "){
                    CharacterSound.pitch = 1;
                } else if (Wait != 0f) {
                    Wait = DefaultWait;
                }
                yield return new WaitForSeconds(Wait);
            }
        }
        /// <summary>
        /// Types the given refusal; unlike Type, a comma here sets CommaWait even after a skip.
        /// </summary>
        IEnumerator Refuse(string DisplaySentence) {
            foreach(char Letter in DisplaySentence.ToCharArray()) {
                TextDisplay.text += Letter;
                CurrentLetter = Letter.ToString();
                CharacterSound.PlayOneShot(CharacterSound.clip);
                CharacterSound.pitch += .25f;
                if (CurrentLetter == ",") {
                    Wait = CommaWait;
                } else if (CurrentLetter == " "){
                    CharacterSound.pitch = 1;
                } else if (Wait != 0f) {
                    Wait = DefaultWait;
                }
                yield return new WaitForSeconds(Wait);
            }
        }
        /// <summary>
        /// Types VendorSugar under the same rules as Refuse.
        /// </summary>
        IEnumerator NoSugar() {
            foreach(char Letter in VendorSugar.ToCharArray()) {
                TextDisplay.text += Letter;
                CurrentLetter = Letter.ToString();
                CharacterSound.PlayOneShot(CharacterSound.clip);
                CharacterSound.pitch += .25f;
                if (CurrentLetter == ",") {
                    Wait = CommaWait;
                } else if (CurrentLetter == " "){
                    CharacterSound.pitch = 1;
                } else if (Wait != 0f) {
                    Wait = DefaultWait;
                }
                yield return new WaitForSeconds(Wait);
            }
        }
        public void NextSentence() {
			// Update calls this only when Index is below the last line; at the last line the
			// method just clears the display without typing.
			if (Index < Sentences.Count - 1) {
				Index++;
				TextDisplay.text = "";
				StartCoroutine(Type());
			} else {
				TextDisplay.text = "";
			}
        }
        /// <summary>
        /// Clearing first lets BuySkill's appended letters form exactly VendorYes, which Update's
        /// equality check needs before it can close the dialogue.
        /// </summary>
        public void NextYes() {
            TextDisplay.text = "";
            StartCoroutine(BuySkill());
        }
        /// <summary>
        /// Picks VendorNo or StatNo by Name; any other name types an empty string.
        /// </summary>
        public void NextNo(string Name) {
            string DisplayText = "";
            TextDisplay.text = "";
            switch(Name) {
                case "Vendor1":
                    DisplayText = VendorNo;
                    break;
                case "Stat":
                    DisplayText = StatNo;
                    break;
            }
            StartCoroutine(Refuse(DisplayText));
        }
        public void NextSugar() {
            TextDisplay.text = "";
            StartCoroutine(NoSugar());
        }
        /// <summary>
        /// Resets the typing state, gives the player back STILL mode and hides the dialogue's
        /// parent object; for Sticker, the object hit by the player's stored raycast is deactivated
        /// first.
        /// </summary>
        public void EndDialogue() {
            Wait = DefaultWait;
            Index = 0;
            CurrentLetter = "";
            TextDisplay.text = "";
            PLAYER_Controller.Instance.mode = PLAYER_Controller.PlayerMode.STILL;
            if(Selected == "Sticker") {                
                PLAYER_Controller.Instance.hit.collider.gameObject.SetActive(false);
            }
            transform.parent.gameObject.SetActive(false);            
        }
        /// <summary>
        /// Works like EndDialogue, but puts the player in MENU mode and sets the menu's MASTER
        /// flag.
        /// </summary>
        public void EndStat() {
            Wait = DefaultWait;
            Index = 0;
            CurrentLetter = "";
            TextDisplay.text = "";
            PLAYER_Controller.Instance.mode = PLAYER_Controller.PlayerMode.MENU;
            MENU_Controller.Instance.MASTER = true;
            transform.parent.gameObject.SetActive(false);
        }
        /// <summary>
        /// Replays the current Sentences from the first line at normal speed, without rebuilding
        /// them.
        /// </summary>
        public void StartDialogue() {
			Wait = DefaultWait;
            Index = 0;
            CurrentLetter = "";
            TextDisplay.text = "";
            StartCoroutine(Type());
        }
    #endregion
}
