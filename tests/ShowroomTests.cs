/*
 * Exercises the car gallery buttons built by Showroom, one per CAR_GALLARY action, by sending them
 * Start and OnMouseUp and checking the static current car, the coins and ownership keys in
 * PlayerPrefs, the level flags and the loaded scene. The constructor starts every button together
 * before any test presses one. Locked reads the lock overlay held by the Next button.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;

public class ShowroomTests : Host
{
	private readonly Dictionary<CAR_GALLARY, GallaryCar> buttons = Showroom();

	public ShowroomTests()
	{
		Send("Start", buttons.Values.ToArray());
	}

	private void Press(CAR_GALLARY action)
	{
		Send("OnMouseUp", buttons[action]);
	}

	private bool Locked { get { return buttons[CAR_GALLARY.CAR_NEXT].lock_texture.active; } }

	[Fact]
	public void BrowseBuyAndSelectACarThenGoBack()
	{
		Press(CAR_GALLARY.CAR_NEXT);
		// Starting at car 0, Next moves to car 1, shows its image and lock, and shows its coin
		// price.
		Assert.Equal((1, "car1", true), (GallaryCar.cur_car, buttons[CAR_GALLARY.CAR_NEXT].car_gallery.texture.name, Locked));
		Assert.True(buttons[CAR_GALLARY.CAR_NEXT].car_coins.active);
		Press(CAR_GALLARY.CAR_BUY);
		Assert.Equal((10000, 1, 1, false), (PlayerPrefs.GetInt("coins"), PlayerPrefs.GetInt("car_1"), PlayerPrefs.GetInt("car"), Locked));
		Press(CAR_GALLARY.CAR_SELECT);
		Assert.Equal((false, true, "GamePlayScene"), (Horse_Run.isLevel1, Horse_Run.isLevel2, Application.loadedLevelName));
		Press(CAR_GALLARY.CAR_Back);
		Assert.Equal("MainMenu_3D_Scene", Application.loadedLevelName);
		// Starting the buttons again must leave the saved coins as they were.
		Send("Start", buttons.Values.ToArray());
		Assert.Equal(10000, PlayerPrefs.GetInt("coins"));
	}

	[Theory]
	[InlineData(2, 10000)]
	[InlineData(3, 30000)]
	[InlineData(4, 40000)]
	public void BuyingTakesTheCarsPriceAndTooFewCoinsChangeNothing(int car, int price)
	{
		GallaryCar.cur_car = car;
		// One coin short, e.g. 29999 for car 3, the buy leaves coins and ownership unchanged;
		// exactly the price buys the car and leaves zero coins.
		PlayerPrefs.SetInt("coins", price - 1);
		Press(CAR_GALLARY.CAR_BUY);
		Assert.Equal((price - 1, 0), (PlayerPrefs.GetInt("coins"), PlayerPrefs.GetInt("car_" + car)));
		PlayerPrefs.SetInt("coins", price);
		Press(CAR_GALLARY.CAR_BUY);
		Assert.Equal((0, 1, car), (PlayerPrefs.GetInt("coins"), PlayerPrefs.GetInt("car_" + car), PlayerPrefs.GetInt("car")));
	}

	[Fact]
	public void BrowsingStaysWithinTheCarsAndShowsTheLockOnlyForCarsNotOwned()
	{
		// Prev at car 0 stays at 0, and six Next presses stop at the last car, 4.
		Press(CAR_GALLARY.CAR_PREV);
		Assert.Equal(0, GallaryCar.cur_car);
		PlayerPrefs.SetInt("car_3", 1);
		for (int i = 0; i < 6; i++)
			Press(CAR_GALLARY.CAR_NEXT);
		Assert.Equal((4, true), (GallaryCar.cur_car, Locked));
		// Landing on owned car 3 hides the lock and also saves it as the selected car.
		Press(CAR_GALLARY.CAR_PREV);
		Assert.Equal((3, false, 3), (GallaryCar.cur_car, Locked, PlayerPrefs.GetInt("car")));
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(1, 2)]
	[InlineData(2, 3)]
	[InlineData(3, 4)]
	[InlineData(4, 2)]
	public void SelectSetsTheLevelOfTheCarAndCarsFromFourOnKeepTheFlags(int car, int level)
	{
		// Level 2 is set first, so car 4, which changes no flags, is seen to keep it.
		Horse_Run.isLevel2 = true;
		GallaryCar.cur_car = car;
		Press(CAR_GALLARY.CAR_SELECT);
		Assert.Equal(new[] { level == 1, level == 2, level == 3, level == 4 }, new[] { Horse_Run.isLevel1, Horse_Run.isLevel2, Horse_Run.isLevel3, Horse_Run.isLevel4 });
	}

	[Fact]
	public void EscapeGoesBackOnlyOnAndroidAndTheButtonShowsItsPressedImage()
	{
		// Escape released on a platform other than Android loads nothing, so the loaded level name
		// stays null.
		Input.keysReleased.Add(KeyCode.Escape);
		Send("Update", buttons[CAR_GALLARY.CAR_NEXT]);
		Assert.Null(Application.loadedLevelName);
		Application.platform = RuntimePlatform.Android;
		Send("Update", buttons[CAR_GALLARY.CAR_NEXT]);
		Assert.Equal("MainMenu_3D_Scene", Application.loadedLevelName);
		GallaryCar buy = buttons[CAR_GALLARY.CAR_BUY];
		Send("OnMouseDown", buy);
		// Pressing and leaving the button swap its image between the _down and _up textures.
		Assert.Equal("CAR_BUY_down", buy.car_texture.texture.name);
		Send("OnMouseExit", buy);
		Assert.Equal("CAR_BUY_up", buy.car_texture.texture.name);
	}
}
