/*
 * Drives the menus. Button handlers switch between the main, environment and hunt panels, and
 * levelSelct writes the chosen animal to SceneManager.checkLevel before loading a scene by build
 * index. The animal index cycles from 1 to MaxHunts. Once the hunt panel is open, Update shows the
 * matching model and displays a lock image while that animal's unlock flag in PlayerPrefs is not
 * 1. The Jungle and desert handlers set level flags that exclude each other, and levelSelct reads
 * them.
 */
using UnityEngine;

public class MenueController : MonoBehaviour {

		public GameObject mainMenue;
		public GameObject  EnvirSelect;
		public GameObject huntSelect;
		public GameObject lockImage;
		int currentAnimal;
		public GameObject wolf;
		public GameObject bear;
		public GameObject lion;
		public bool check_hunt;
		bool Envselect;
		bool isLocked;
		public bool levelGrass;
		public bool levelDesert;
		public SceneManager sceneManeger;
		public GameObject[] Locked;
		public GameObject[] unLocked;
		public bool wolfSelect;
		public bool bearSelect;
		public bool lionSelect;
		public bool huntselect;
		public GameObject Loading;
		public AudioClip clickSound;

		
		public GameObject junglePress;
		public GameObject desertPress;


		void Start ()
		{
				check_hunt=false;
				EnvirSelect.SetActive (false);
				currentAnimal = 1;
				
				// MaxHunts is rewritten as 3 on every start, and nextBtn and previousBtn wrap
				// within 1 to MaxHunts.
				PlayerPrefs.SetInt("MaxHunts",3);
				// -1 is Unity's SleepTimeout.NeverSleep value, which keeps the screen on.
				Screen.sleepTimeout = -1;
				Loading.SetActive(false);
				
				junglePress.SetActive(false);
				desertPress.SetActive(false);
				   
		
		}

		void Update ()
		{

				// check_hunt becomes true only when selectHunt opens the hunt panel, and nothing
				// in this class clears it.
				if (check_hunt) {
						checkHuntAnimal ();
				}

				if (isLocked) {
						lockImage.SetActive (true);
				} else {
						lockImage.SetActive (false);
				}

				// Unity reports the Android back button as Escape, so that button also quits.
				if (Input.GetKeyDown (KeyCode.Escape)) {
						Application.Quit ();
				}
		
		}

		public void playClickSound()
		{
			audio.PlayOneShot(clickSound);
		}

		public void EnvironmentSelect ()
		{
				playClickSound();
				mainMenue.SetActive (false);
				EnvirSelect.SetActive (true);
		}

		public void levelSelct ()
		{
				playClickSound();
				// An index of 1 takes priority over the bear and lion flags. Otherwise checkLevel
				// follows whichever of those flags is set, and it stays unchanged if neither is.
				if (currentAnimal == 1) {
						SceneManager.checkLevel = 1;
				} else if (bearSelect) {
						SceneManager.checkLevel = 2;
				} else if (lionSelect) {
						SceneManager.checkLevel = 3;
				}

				// Grass loads build index 1 and desert loads index 2.
				if (levelGrass) {
						Loading.SetActive(true);
						Application.LoadLevel(1);
				}
				else if(levelDesert)
				{
					Loading.SetActive(true);
					Application.LoadLevel(2);
				}

				// This branch runs when no animal flag, hunt flag or desert flag is set. It forces
				// checkLevel to 1 and loads build index 1.
				if(!wolfSelect && !bearSelect && !lionSelect && !huntselect && !levelDesert)
				{
					Loading.SetActive(true);
					SceneManager.checkLevel=1;
					Application.LoadLevel(1);
				}
		}
		

		public void backMenue ()
		{
				playClickSound();
				EnvirSelect.SetActive (false);
				mainMenue.SetActive (true);
		}

		public void backEnvironmnt ()
		{
				playClickSound();
				Loading.SetActive(false);
				huntSelect.SetActive (false);
				EnvirSelect.SetActive (true);
		}
		public void selectHunt ()
		{
				playClickSound();
				huntSelect.SetActive (true);
				EnvirSelect.SetActive (false);
				check_hunt = true;

		}

		public void wolf_ ()
		{
				playClickSound();
				huntselect = true;
				wolfSelect = true;
				bearSelect = false;
				lionSelect = false;
		}

		public void bear_ ()
		{
				// A locked bear clears huntselect without a click sound and leaves the previous
				// animal flags as they were.
				if(PlayerPrefs.GetInt("Stage2UnlockFlag")==1){
					playClickSound();
					huntselect = true;
					wolfSelect = false;
					bearSelect = true;
					lionSelect = false;
				}
				else
				{
					huntselect = false;
				}
		}

		public void lion_ ()
		{
				if(PlayerPrefs.GetInt("Stage3UnlockFlag")==1){
					playClickSound();
					huntselect = true;
					wolfSelect = false;
					bearSelect = false;
					lionSelect = true;
				}
				else
				{
					huntselect = false;
				}
		}
		
		public void nextBtn ()
		{
				playClickSound();
				// Example with MaxHunts 3: next moves 3 to 1, and previous moves 1 to 3.
				if (currentAnimal == PlayerPrefs.GetInt ("MaxHunts")) {
						currentAnimal = 1;
				} else {
						currentAnimal++;
				}
		}

		public void Jungle ()
		{
				playClickSound();
				levelGrass=true;
				levelDesert=false;
				Envselect=true;
				
				junglePress.SetActive(true);
				desertPress.SetActive(false);
		}

		public void desert(){
				
				playClickSound();
				levelDesert=true;
				levelGrass=false;
				Envselect=true;
				
				junglePress.SetActive(false);
				desertPress.SetActive(true);
		}

		public void previousBtn ()
		{
				playClickSound();
				if (currentAnimal == 1) {
						currentAnimal = PlayerPrefs.GetInt ("MaxHunts");
				} else {
						currentAnimal--;
				}

		}

		void checkHuntAnimal ()
		{
				// Values outside 1 to 3 match no case, so the models and lock state stay as they
				// were.
				switch (currentAnimal) {
				case 1:
						wolf.SetActive (true);
						lion.SetActive (false);
						bear.SetActive (false);
						isLocked = false;
						break;

				case 2:
						lion.SetActive (false);
						wolf.SetActive (false);
						bear.SetActive (true);
						if (PlayerPrefs.GetInt ("Stage2UnlockFlag") == 1) {
								isLocked = false;
						} else {
								isLocked = true;
						}
						break;

				case 3:
						bear.SetActive (false);
						lion.SetActive (true);	
						wolf.SetActive (false);	
						if (PlayerPrefs.GetInt ("Stage3UnlockFlag") == 1) {
								isLocked = false;
						} else {
								isLocked = true;
						}
						break;
				}
		}

		/// <summary>
		/// Opens an external store page in the system browser.
		/// </summary>
		public void moreBtn ()
		{
				playClickSound();
				Application.OpenURL ("https://store.example/apps/dev?id=example-developer");

		}

		public void rateUs ()
		{
				Application.OpenURL ("https://store.example/apps/details?id=com.example.game");
		}





}
