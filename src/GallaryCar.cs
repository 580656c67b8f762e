/*
 * Drives a car-gallery screen in which several copies of this component act as buttons, each given
 * a role by cargallary: next, previous, buy, select or back. The static cur_car index is shared by
 * every copy, so the next and previous buttons move it and the buy and select buttons act on
 * whatever car it points to. Unlock state lives in PlayerPrefs under "car_" plus the index, coins
 * under "coins", and the last unlocked car viewed or bought under "car". Pressing a button swaps
 * in its pressed image, and releasing it runs buttonAction as a coroutine.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GallaryCar : MonoBehaviour
{
	/// <summary>
	/// Chooses which branch of buttonAction this instance runs on release.
	/// </summary>
	public CAR_GALLARY cargallary = CAR_GALLARY.CAR_NEXT;
	public GUITexture car_gallery;
	public Texture2D[] car_tex;// car image array....
	public Texture2D[] car_tex2d;//click state image array....
	/// <summary>
	/// Index into car_tex shared by all instances; only the CAR_NEXT instance resets it to 0 in
	/// Start.
	/// </summary>
	public static int cur_car;
	public static int total_coins;
	
	public GUITexture car_texture;
	public GUITexture lock_texture;
	public GUITexture buy_texture;
	public GUITexture next_texture;
	public GUITexture next_texture_dis;
	public GUIText coins;
	public GUITexture car_coins;
	public AudioClip Sound;
	public static bool is_car_unlock = false;
	public StartUpSoundController_Script startUpSoundController;

	
	void Start ()
	{
		startUpSoundController = (StartUpSoundController_Script)FindObjectOfType (typeof(StartUpSoundController_Script));
		
		// The reset applies only to the CAR_NEXT instance; the PlayerPrefs writes below run for
		// every instance whatever its role.
		if (cargallary == CAR_GALLARY.CAR_NEXT)
			cur_car = 0;

				PlayerPrefs.SetInt ("scene", cur_car);
				// Writes the stored coin count back, seeding 20000 on first run when no value
				// exists; car 0 is then always marked unlocked, so the first car needs no
				// purchase.
				PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins", 20000));
				PlayerPrefs.SetInt ("car_0", 1);

			if (PlayerPrefs.GetInt ("car_" + cur_car) == 1) {

				car_coins.active = false;			
				lock_texture.active = false;
			}
	}
	
	void Update ()
	{

		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyUp (KeyCode.Escape))
			{
				PlayerPrefs.SetString ("S", "T");
				Application.LoadLevel ("MainMenu_3D_Scene");

			}
		}


		// Refreshed every frame; GetInt without a default gives 0 if coins were never stored.
		total_coins = PlayerPrefs.GetInt ("coins");
	}

	void OnMouseDown ()
	{
		// Index 1 is the pressed image and index 0 the normal one, so car_tex2d needs at least two
		// entries.
		car_texture.texture = car_tex2d [1];		
	}
	void OnMouseExit ()
	{
		car_texture.texture = car_tex2d [0];	
	}
	void OnMouseUp ()
	{
		StartCoroutine (buttonAction ());
		car_texture.texture = car_tex2d [0];
		
	}
	
	  IEnumerator  buttonAction ()
	{

		switch (cargallary) {
		case CAR_GALLARY.CAR_NEXT:
			
				// Stops at the last texture: with five car images cur_car never passes 4, so
				// further presses do nothing.
				if (cur_car < car_tex.Length - 1) {
					cur_car++;
					Debug.Log ("p2 = " + cur_car);
					car_gallery.texture = car_tex [cur_car];
				
					// An owned car enables the next button and is saved as the current car; a
					// locked one shows the lock and price and swaps in the disabled next texture.
					if (PlayerPrefs.GetInt ("car_" + cur_car) == 1) {
						is_car_unlock = true;
						PlayerPrefs.SetInt ("car", cur_car);
						next_texture.active = true;
						next_texture_dis.active = false;
						lock_texture.active = false;
						car_coins.active = false;
					} 
					else {
						is_car_unlock = false;
						lock_texture.active = true;
						car_coins.active = true;
						next_texture.active = false;
						next_texture_dis.active = true;
					}
				}
				
				break;
		case CAR_GALLARY.CAR_PREV:
				// Stops at index 0, mirroring the upper bound of CAR_NEXT.
				if (cur_car > 0) {
					cur_car--;
					car_gallery.texture = car_tex [cur_car];
					Debug.Log ("p2" + cur_car);
					if (PlayerPrefs.GetInt ("car_" + cur_car) == 1) {
						is_car_unlock = true;
						next_texture.active = true;
						next_texture_dis.active = false;
						PlayerPrefs.SetInt ("car", cur_car);
						lock_texture.active = false;
						car_coins.active = false;
					} 
					else {
						is_car_unlock = false;
						next_texture.active = false;
						next_texture_dis.active = true;
						lock_texture.active = true;
						car_coins.active = true;
					}
				} 
				break;
		case CAR_GALLARY.CAR_BUY:
			     // Reads the stored balance, then charges by index: cars 1 and 2 cost 10000, car 3
			     // costs 30000 and car 4 costs 40000, so 25000 coins buys car 2 and leaves 15000.
			     // Other indices do nothing, and a short balance only waits two seconds without
			     // changing anything.
			     total_coins  = PlayerPrefs.GetInt ("coins");
					if (cur_car == 1)
						if (total_coins >= 10000) {
							    total_coins -= 10000;
								PlayerPrefs.SetInt ("car_" + cur_car, 1);
								PlayerPrefs.SetInt ("coins", total_coins);
								PlayerPrefs.SetInt ("car", cur_car);
							    next_texture.active = true;
								next_texture_dis.active = false;
								lock_texture.active = false;
								car_coins.active = false;
						} else {
						    yield return new WaitForSeconds(2);
						}
						else if (cur_car == 2)
						if (total_coins >= 10000) {
							    total_coins -= 10000;
								PlayerPrefs.SetInt ("car_" + cur_car, 1);
								PlayerPrefs.SetInt ("coins", total_coins);
								PlayerPrefs.SetInt ("car", cur_car);
							    next_texture.active = true;
								next_texture_dis.active = false;
								PlayerPrefs.SetInt ("car", cur_car);
								lock_texture.active = false;
								car_coins.active = false;
						} else {
						yield return new WaitForSeconds(2);					
						}
						else if (cur_car == 3)
						if (total_coins >= 30000) {
							    total_coins -= 30000;
								PlayerPrefs.SetInt ("car_" + cur_car, 1);
								PlayerPrefs.SetInt ("coins", total_coins);
							    PlayerPrefs.SetInt ("car", cur_car);
							    next_texture.active = true;
								next_texture_dis.active = false;
								lock_texture.active = false;
								car_coins.active = false;
						} else {
						yield return new WaitForSeconds(2);
						}
						else if (cur_car == 4)
						if (total_coins >= 40000) {
							    total_coins -= 40000;
								PlayerPrefs.SetInt ("car_" + cur_car, 1);
								PlayerPrefs.SetInt ("coins", total_coins);
								PlayerPrefs.SetInt ("car", cur_car);
							    next_texture.active = true;
								next_texture_dis.active = false;
								lock_texture.active = false;
								car_coins.active = false;
						} else {
						yield return new WaitForSeconds(2);
						}
			    break;
		case CAR_GALLARY.CAR_SELECT:

			// Maps cur_car 0 to 3 onto exactly one of the four level flags; for any other index
			// the flags keep their earlier values.
			if (cur_car == 0) {
				Horse_Run.isLevel1 = true;
				Horse_Run.isLevel2 = false;
				Horse_Run.isLevel3 = false;
				Horse_Run.isLevel4 = false;
			} else if (cur_car == 1) {
				Horse_Run.isLevel1 = false;
				Horse_Run.isLevel2 = true;
				Horse_Run.isLevel3 = false;
				Horse_Run.isLevel4 = false;
			} else if (cur_car  == 2) {
				Horse_Run.isLevel1 = false;
				Horse_Run.isLevel2 = false;
				Horse_Run.isLevel3 = true;
				Horse_Run.isLevel4 = false;
			} else if (cur_car == 3) {
				Horse_Run.isLevel1 = false;
				Horse_Run.isLevel2 = false;
				Horse_Run.isLevel3 = false;
				Horse_Run.isLevel4 = true;
			}
       
            PlayerPrefs.SetString ("I", "T");
			// Loaded asynchronously, so this coroutine finishes while the scene is still loading.
			Application.LoadLevelAsync("GamePlayScene"); 

			break;


		case CAR_GALLARY.CAR_Back:

		
			PlayerPrefs.SetString ("S", "T");
			Application.LoadLevel ("MainMenu_3D_Scene");

			break;
		
		 
			
		}

	}

	/// <summary>
	/// True only on the iPhone or Android player.
	/// </summary>
	public  bool IsMobile () {
		 bool isMobilePlayer = Application.platform == RuntimePlatform.IPhonePlayer;
		 if (!isMobilePlayer) {
		  isMobilePlayer = Application.platform == RuntimePlatform.Android;
		 }
		 return isMobilePlayer;
		}
}
