/*
 * Builds each scene in code from GameObjects made through Make, so the order of the calls sets the
 * order of roots and children that name lookups and child walks see. Script fields are assigned
 * directly. Buttons are wired to script methods through onClick listeners, and the held pedals
 * through HoldButton actions, which Runner then reaches by object name. Panels, taxis, levels,
 * tasks and traffic cars are made active and switched off only after their children exist.
 */
using System;
using EVP;
using SWS;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The six scenes in build order, built in code with the objects, names, child order, components
/// and wiring that the scripts look up. Every scene also holds an AdsNetwork.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The position in this array is the build order, with Splash first and Game last.
    /// </summary>
    public static readonly (string name, Action build)[] All =
    {
        ("Splash", Splash),
        ("MainMenu", MainMenu),
        ("TaxiSelection", TaxiSelection),
        ("LevelSelection", LevelSelection),
        ("Loading", Loading),
        ("Game", Game)
    };

    private static void Splash()
    {
        Make("UserPreferences", null, typeof(UserPreferences));
        // Splash reuses the Loading builder, so after UserPreferences it also gets an AdsNetwork
        // and a Loading object.
        Loading();
    }

    private static void MainMenu()
    {
        Make("AdsNetwork", null, typeof(AdsNetwork));
        // Five scripts share one object, so each GetComponent below finds its script on the same
        // object the buttons call into.
        GameObject menu = Make("MainMenu", null, typeof(MainMenu), typeof(StartAppBackPlugin), typeof(GamesPromotion), typeof(promoScript), typeof(SetUI));
        MainMenu main = menu.GetComponent<MainMenu>();
        GamesPromotion promotion = menu.GetComponent<GamesPromotion>();
        promoScript promo = menu.GetComponent<promoScript>();
        GameObject canvas = Canvas();

        // userUI gets three plain UI objects under the canvas, all left active.
        menu.GetComponent<SetUI>().userUI = new[] { Ui("Privelin", canvas), Ui("Galvodex", canvas), Ui("Torteren", canvas) };
        // Each Button call wires onClick to the method. For example, Runner's "press Play" calls
        // main.OnPlay.
        Button("Play", canvas, main.OnPlay);
        Button("More", canvas, main.OnMore);
        Button("Rate", canvas, main.OnRate);
        Button("GetCoins", canvas, main.GetCoins);
        Button("Ad1", canvas, promotion.OnAd1);
        Button("Ad2", canvas, promotion.OnAd2);
        Button("Ad3", canvas, promotion.OnAd3);
        Button("Ad4", canvas, promotion.OnAd4);
        Button("Promo1", canvas, promo._OnClickPromo1);
        Button("Promo2", canvas, promo._OnClickPromo2);

        main.exitPanel = Ui("ExitPanel", canvas);
        Button("Yes", main.exitPanel, main.OnYes);
        Button("No", main.exitPanel, main.OnNo);
        // Yes and No already exist when the panel is switched off, so they start hidden with it.
        main.exitPanel.SetActive(false);
    }

    private static void TaxiSelection()
    {
        Make("AdsNetwork", null, typeof(AdsNetwork));
        Make("Main Camera", null, typeof(Camera));
        GameObject taxis = Make("Taxis", null, typeof(RotateObject));
        TaxiSelection selection = Make("TaxiSelection", null, typeof(TaxiSelection)).GetComponent<TaxiSelection>();
        GameObject canvas = Canvas();

        for (int i = 1; i <= 3; i++)
        {
            // selection.taxis is the parent of the three inactive children Taxi1 to Taxi3, in that
            // order.
            Make("Taxi" + i, taxis).SetActive(false);
        }

        selection.taxis = taxis.transform;
        selection.coins = Label("Coins", canvas);
        // The three bars are Images, so Runner's show prints their fill whenever it is below 1.
        selection.speed = Ui("Speed", canvas).AddComponent<Image>();
        selection.power = Ui("Power", canvas).AddComponent<Image>();
        selection.fuel = Ui("Fuel", canvas).AddComponent<Image>();
        selection.taxiPrice = Ui("Price", canvas);
        // PriceText is a child of Price, so hiding taxiPrice hides the text too.
        Label("PriceText", selection.taxiPrice);
        // Button returns the GameObject, not the Button component, which is what taxiUnlock holds.
        selection.taxiUnlock = Button("Unlock", canvas, selection.OnUnlock);
        selection.popup1 = Ui("Popup1", canvas);
        selection.popup2 = Ui("Popup2", canvas);
        selection.popup1.SetActive(false);
        selection.popup2.SetActive(false);
        Button("Left", canvas, selection.OnLeftArrow);
        Button("Right", canvas, selection.OnRightArrow);
        Button("Select", canvas, selection.OnSelect);
        Button("Back", canvas, selection.OnBack);
        Button("GetCoins", canvas, selection.GetCoins);
    }

    private static void LevelSelection()
    {
        Make("AdsNetwork", null, typeof(AdsNetwork));
        LevelSelection selection = Make("LevelSelection", null, typeof(LevelSelection)).GetComponent<LevelSelection>();
        GameObject canvas = Canvas();
        GameObject levels = Ui("Levels", canvas);

        for (int i = 1; i <= 12; i++)
        {
            GameObject level = Ui(i.ToString(), levels);
            // level is declared inside the loop, so each lambda captures its own object. For
            // example, pressing "5" calls OnLevel with the object named 5.
            level.AddComponent<Button>().onClick.AddListener(() => selection.OnLevel(level));
            Ui("Selected", level).SetActive(false);
            // Each level gets an inactive Selected child first and then an active Lock, so
            // Selected is child 0 and Lock is child 1.
            Ui("Lock", level);
        }

        selection.levels = levels.transform;
        selection.popup = Ui("Popup", canvas);
        selection.popup.SetActive(false);
        Button("Select", canvas, selection.OnSelect);
        Button("Back", canvas, selection.OnBack);
        Button("GetCoins", canvas, selection.GetCoins);
    }

    private static void Loading()
    {
        Make("AdsNetwork", null, typeof(AdsNetwork));
        Make("Loading", null, typeof(Loading));
    }

    private static void Game()
    {
        Make("AdsNetwork", null, typeof(AdsNetwork));
        GameObject camera = Make("Main Camera", null, typeof(AudioSource), typeof(VehicleCameraController));
        GameObject miniMap = Make("MiniMap", null, typeof(bl_MiniMap));
        GameObject compass = Make("Compass", null, typeof(bl_MMCompass));
        // Road is the starting ground for every wheel, and the ground Runner's drive command
        // returns to.
        Collider road = Make("Road", null, typeof(Collider)).GetComponent<Collider>();
        GameUI gameUI = Make("GameUI", null, typeof(GameUI)).GetComponent<GameUI>();
        GameObject canvas = Canvas();
        // These clips carry only a name. win goes to LevelManager, and fail is shared by
        // HealthManager, TimeCounter and FuelManager.
        AudioClip win = new AudioClip { name = "win" };
        AudioClip fail = new AudioClip { name = "fail" };

        GameObject parkingPanel = Ui("ParkingPanel", canvas);
        GameObject parkingBar = Ui("ParkingBar", parkingPanel);
        // The x scale starts at 0, so show prints "scale 0" for the bar until something changes
        // it.
        parkingBar.transform.localScale = new Vector3(0f, 1f, 1f);
        parkingBar.SetActive(false);
        parkingPanel.SetActive(false);
        Label("HitsBarText", Ui("HitsBar", canvas));
        Text time = Label("TimeBarText", Ui("TimeBar", canvas));
        GameObject fuelBar = Ui("FuelBar", canvas);
        // Gear is a Button whose object also gets an Image.
        gameUI.gear = Button("Gear", canvas, gameUI.OnGear);
        gameUI.gear.AddComponent<Image>();
        // Race and Brake are HoldButtons, so they respond to Runner's down and up commands, not to
        // press.
        Hold("Race", canvas, gameUI.OnRaceDown, gameUI.OnRaceUp);
        Hold("Brake", canvas, gameUI.OnBrakeDown, gameUI.OnBrakeUp);
        Button("Pause", canvas, gameUI.OnPause);

        GameObject fade = Ui("Fade", canvas);
        // Fading's image is the Image on the Fade object itself, set below to black with alpha 0.
        fade.AddComponent<Fading>().image = fade.AddComponent<Image>();
        fade.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);

        GameObject winPanel = Ui("WinPanel", canvas);
        GameObject board = Ui("Board", winPanel);
        Ui("Title", board);
        foreach (string name in new[] { "Time", "TimeReward", "LevelReward", "Total" })
        {
            // Each row gets a label named after it; for example, Time gets TimeText.
            Label(name + "Text", Ui(name, board));
        }

        Button("Next", winPanel, gameUI.OnNext);
        // Home is made under three panels and Restart under two, so a lookup by name returns only
        // one of them.
        Button("Home", winPanel, gameUI.OnHome);
        Button("Rate", winPanel, gameUI.OnRate);
        winPanel.SetActive(false);

        GameObject failPanel = Ui("FailPanel", canvas);
        Button("Restart", failPanel, gameUI.OnRestart);
        Button("Home", failPanel, gameUI.OnHome);
        Button("GetCoins", failPanel, gameUI.GetCoins);
        failPanel.SetActive(false);

        gameUI.pausePanel = Ui("PausePanel", canvas);
        Button("Resume", gameUI.pausePanel, gameUI.OnResume);
        Button("Restart", gameUI.pausePanel, gameUI.OnRestart);
        Button("Home", gameUI.pausePanel, gameUI.OnHome);
        gameUI.pausePanel.SetActive(false);

        TaxiManager taxiManager = Make("Taxis", null, typeof(TaxiManager)).GetComponent<TaxiManager>();
        taxiManager.vehicleCameraController = camera.GetComponent<VehicleCameraController>();
        taxiManager.biMiniMap = miniMap.GetComponent<bl_MiniMap>();
        taxiManager.biMMCompass = compass.GetComponent<bl_MMCompass>();
        // GameUI and TaxiManager share the one Taxis transform.
        gameUI.taxis = taxiManager.transform;
        for (int i = 1; i <= 3; i++)
        {
            // Each taxi is tagged Taxi and has, in order, the children Wheel1 to Wheel4, Controls,
            // Camera and Body. Its Camera is disabled, and the taxi itself is switched off after
            // its children are made.
            GameObject taxi = Make("Taxi" + i, taxiManager.gameObject, typeof(Rigidbody), typeof(Collider), typeof(VehicleParking), typeof(HealthManager));
            taxi.tag = "Taxi";
            taxi.GetComponent<HealthManager>().fail = fail;
            for (int j = 1; j <= 4; j++)
            {
                Make("Wheel" + j, taxi, typeof(WheelCollider)).GetComponent<WheelCollider>().ground = road;
            }

            Make("Controls", taxi);
            Make("Camera", taxi, typeof(Camera)).GetComponent<Camera>().enabled = false;
            Make("Body", taxi);
            taxi.SetActive(false);
        }

        GameObject levels = Make("Levels", null, typeof(LevelManager));
        levels.GetComponent<LevelManager>().win = win;
        for (int i = 1; i <= 12; i++)
        {
            GameObject level = Make("Level" + i, levels);
            // Level i puts its Pick bay at (0, 0, 50·i) and its Drop bay at (100, 0, 50·i). For
            // example, Level 3 has Pick at (0, 0, 150) and Drop at (100, 0, 150).
            Task("Pick", level, new Vector3(0f, 0f, 50f * i));
            Task("Drop", level, new Vector3(100f, 0f, 50f * i));
            level.SetActive(false);
        }

        TrafficManager traffic = Make("Traffic", null, typeof(TrafficManager)).GetComponent<TrafficManager>();
        // There are two sets of two cars. The car number is 2·i + j, so Set1 holds Car1 and Car2,
        // and Set2 holds Car3 and Car4.
        traffic.trafficSet = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            traffic.trafficSet[i] = Make("Set" + (i + 1), traffic.gameObject).transform;
            for (int j = 1; j <= 2; j++)
            {
                GameObject car = Make("Car" + (2 * i + j), traffic.trafficSet[i].gameObject, typeof(Collider), typeof(splineMove), typeof(CollisionControl));
                car.tag = "Traffic";
                // Traffic colliders are triggers, and each splineMove starts disabled, so the cars
                // stand still once active until a script enables the mover.
                car.GetComponent<Collider>().isTrigger = true;
                car.GetComponent<splineMove>().enabled = false;
                for (int k = 1; k <= 4; k++)
                {
                    Make("Tire" + k, car);
                }

                car.SetActive(false);
            }
        }

        TimeCounter timeCounter = Make("TimeCounter", null, typeof(TimeCounter)).GetComponent<TimeCounter>();
        // TimeCounter writes to the TimeBarText label made above.
        timeCounter.time = time;
        timeCounter.failPanel = failPanel;
        timeCounter.fail = fail;

        FuelManager fuelManager = Make("FuelManager", null, typeof(FuelManager)).GetComponent<FuelManager>();
        // This cast holds because Ui made FuelBar with a RectTransform.
        fuelManager.fuelBar = (RectTransform)fuelBar.transform;
        fuelManager.failPanel = failPanel;
        fuelManager.fail = fail;
    }

    /// <summary>
    /// A task: its bay at the given place, then two passengers, who stand a few metres from a Pick
    /// bay and walk to it, or wait hidden to walk from a Drop bay's spots to its door.
    /// </summary>
    private static void Task(string name, GameObject level, Vector3 place)
    {
        GameObject task = Make(name, level);
        GameObject bay = Make("Bay", task);
        GameObject spots = Make("Spots", bay);
        Make("Spot1", spots).transform.position = new Vector3(place.x + 2f, 0f, place.z);
        Make("Spot2", spots).transform.position = new Vector3(place.x + 3f, 0f, place.z);
        // Entry is the trigger Runner drives into. Parking is its solid sibling under the same
        // Bay, and becomes the wheels' ground.
        Make("Entry", bay, typeof(Collider)).GetComponent<Collider>().isTrigger = true;
        Make("Parking", bay, typeof(Collider));
        GameObject door = Make("Door", bay);
        bay.transform.position = place;
        // The Bay and Door are given the task's place, and Spot1 and Spot2 are 2 and 3 metres
        // beyond it in x.
        door.transform.position = place;

        for (int i = 1; i <= 2; i++)
        {
            GameObject passenger = Make("Passenger" + i, task, typeof(CivilianWalk), typeof(NavMeshAgent), typeof(Animation));
            CivilianWalk walk = passenger.GetComponent<CivilianWalk>();
            walk.enabled = false;
            walk.moveTowards = name == "Pick" ? bay.transform : door.transform;
            // At a Pick bay with place (0, 0, 50), Passenger1 stands at (-3, 0, 50) and Passenger2
            // at (-4, 0, 50). Drop passengers sit at the origin.
            passenger.transform.position = name == "Pick" ? new Vector3(place.x - 2f - i, 0f, place.z) : new Vector3();
            passenger.SetActive(name == "Pick");
        }

        // Every task starts inactive, inside a level that is also inactive.
        task.SetActive(false);
    }

    private static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        // The constructor adds the new object as a root of the active scene, and SetParent then
        // moves it to the end of the parent's children.
        GameObject made = new GameObject(name, components);
        if (parent != null)
        {
            made.transform.SetParent(parent.transform);
        }

        return made;
    }

    private static GameObject Ui(string name, GameObject parent)
    {
        // Naming RectTransform makes the object take it in place of a plain Transform.
        return Make(name, parent, typeof(RectTransform));
    }

    private static GameObject Canvas()
    {
        // Each scene that builds UI gets its own root named Canvas.
        GameObject canvas = Ui("Canvas", null);
        canvas.AddComponent<Canvas>();
        return canvas;
    }

    private static Text Label(string name, GameObject parent)
    {
        return Ui(name, parent).AddComponent<Text>();
    }

    private static GameObject Button(string name, GameObject parent, UnityAction click)
    {
        GameObject button = Ui(name, parent);
        button.AddComponent<Button>().onClick.AddListener(click);
        return button;
    }

    /// <summary>
    /// Hold sets only the two actions, with no Button component, so a "press" on these objects is
    /// refused by Runner.
    /// </summary>
    private static void Hold(string name, GameObject parent, Action down, Action up)
    {
        HoldButton button = Ui(name, parent).AddComponent<HoldButton>();
        button.down = down;
        button.up = up;
    }
}
