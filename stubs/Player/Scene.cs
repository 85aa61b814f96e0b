// Stand-in for the Unity player: builds what the first scene and the menu prefabs would hold.
// Beyond blank placeholders, only the objects that the game's flow needs and that only a scene
// holds: the shop's customers, cart, lists and shelves, and the checkout's belt, bag, customers,
// receipts, machines, cash, card and till. Positions keep colliders apart until a drag or a tween
// brings them together.
using System;
using System.Collections.Generic;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scene
{
    public const int MostCustomers = 5;
    public const int ItemsPerCategory = 8;

    /// <summary>The script of each GameState's menu prefab, in the order of the enum.</summary>
    static readonly Type[] menuTypes =
    {
        typeof(LoadingScreen), typeof(MainMenu), typeof(ScenarioSelection), typeof(LevelSelection),
        typeof(Shopping), typeof(GamePlay), typeof(Target), typeof(Store), typeof(Pause), typeof(Settings),
        typeof(RateUsPanel), typeof(Quit), typeof(SaveMe), typeof(LevelComplete), typeof(LevelFailed),
        typeof(InsufficientCoins), typeof(InsufficientBags), typeof(InsufficientPowerups),
        typeof(PurchaseSuccessful), typeof(MachineUnlock), typeof(MachineRepair), typeof(CardLocked),
        typeof(ScannerLocked)
    };

    /// <summary>The scene's root objects, for the Player to look through.</summary>
    public static List<GameObject> roots = new List<GameObject>();

    public static void Build()
    {
        roots.Clear();
        GameObject canvas = Root(new GameObject("Canvas"));
        canvas.tag = "Canvas";
        canvas.AddComponent<Canvas>();

        GameObject holder = new GameObject("Prefabs");
        // The holder is inactive, so the screens built under it do not awake here; in Unity a
        // prefab asset runs no Awake until it is instantiated.
        holder.SetActive(false);
        MenuManager menuManager = Root(new GameObject("MenuManager")).AddComponent<MenuManager>();
        menuManager.canvas = canvas.transform;
        menuManager.menus = new GameObject[menuTypes.Length];
        for (int i = 0; i < menuTypes.Length; i++)
        {
            string name = ((GameManager.GameState)i).ToString();
            if (menuTypes[i] == typeof(Shopping))
            {
                menuManager.menus[i] = BuildShopping(holder.transform);
            }
            else if (menuTypes[i] == typeof(GamePlay))
            {
                menuManager.menus[i] = BuildGamePlay(holder.transform);
            }
            else
            {
                menuManager.menus[i] = Blanks.Create(name, holder.transform, true);
                menuManager.menus[i].AddComponent(menuTypes[i]);
            }
        }
        // The category and level buttons stand on their screens, locked until the screen unlocks them.
        ScenarioSelection categories = menuManager.menus[(int)GameManager.GameState.ScenarioSelection].GetComponent<ScenarioSelection>();
        for (int i = 0; i < 2; i++)
        {
            Lock(categories.category[i], categories.locks[i]);
        }
        LevelSelection levels = menuManager.menus[(int)GameManager.GameState.LevelSelection].GetComponent<LevelSelection>();
        Disabled<TransitionMove>(levels.scroll);
        foreach (GameObject button in levels.levelButtons)
        {
            ItemPlaceHolder locks = button.GetComponent<ItemPlaceHolder>();
            Lock(button, locks.lockedScreen);
            locks.lockImage.SetActive(true);
        }
        Store store = menuManager.menus[(int)GameManager.GameState.Store].GetComponent<Store>();
        store.cardReaderLock.SetActive(true);
        store.barcodeReaderLock.SetActive(true);

        Root(Blanks.Create("SoundManager", null, true)).AddComponent<SoundManager>();
        GameObject ads = Root(new GameObject("AdsManager"));
        ads.AddComponent<AdsManager>();
        ads.AddComponent<RewardedVideo>();
        Root(new GameObject("InAppPurchases")).AddComponent<InAppPurchases>();
        Root(Blanks.Create("GameManager", null, true)).AddComponent<GameManager>();
    }

    static void Lock(GameObject button, GameObject shownLock)
    {
        button.SetActive(true);
        button.GetComponent<Button>().interactable = false;
        shownLock.SetActive(true);
    }

    static GameObject Root(GameObject go)
    {
        roots.Add(go);
        return go;
    }

    static GameObject Child(string name, GameObject parent, float x, float y, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0f);
        go.SetActive(active);
        return go;
    }

    static BoxCollider2D Box(GameObject go, float size)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(size, size);
        return box;
    }

    static void Move(GameObject go, float fromX, float toX, bool runOnStart, UnityAction completed)
    {
        TransitionMove move = go.AddComponent<TransitionMove>();
        move.from = new Vector3(fromX, go.transform.localPosition.y, 0f);
        move.to = new Vector3(toX, go.transform.localPosition.y, 0f);
        move.runOnStart = runOnStart;
        UnityEventTools.AddPersistentListener(move.completeAction, completed);
    }

    static T Disabled<T>(GameObject go) where T : Behaviour
    {
        T behaviour = go.AddComponent<T>();
        behaviour.enabled = false;
        return behaviour;
    }

    static GameObject BuildShopping(Transform holder)
    {
        GameObject go = Child("Shopping", holder.gameObject, 0f, 0f);
        Shopping shopping = go.AddComponent<Shopping>();
        // SpawnMove's clones fly to (-200, -160) in the shop.
        shopping.cart = Child("cart", go, -200f, -160f);
        shopping.cart.tag = "Cart";
        Box(shopping.cart, 120f);

        shopping.customer = new CustomerShopping[MostCustomers];
        shopping.customerAnimation = new Animation[MostCustomers];
        for (int i = 0; i < MostCustomers; i++)
        {
            GameObject person = Child("customer" + i, go, 600f, 0f, false);
            shopping.customer[i] = person.AddComponent<CustomerShopping>();
            shopping.customerAnimation[i] = person.AddComponent<Animation>();
            Move(person, 600f, 0f, true, shopping.CustomerStandOnCounter);
            Move(person, 0f, -600f, false, shopping.NextCustomerAppear);
            shopping.customer[i].itemPositions = new Transform[4];
            for (int j = 0; j < 4; j++)
            {
                shopping.customer[i].itemPositions[j] = Child("slot" + j, person, j * 30f, -60f).transform;
            }
        }

        shopping.background = new GameObject[2];
        shopping.orderControllers = new OrderController[2];
        for (int category = 0; category < 2; category++)
        {
            GameObject shelf = Child("background" + category, go, 0f, 0f, false);
            OrderController list = Child("orderController" + category, go, 0f, 0f, false).AddComponent<OrderController>();
            list.range = ItemsPerCategory;
            list.items = new GameObject[ItemsPerCategory];
            list.positions = new Transform[4];
            for (int j = 0; j < 4; j++)
            {
                list.positions[j] = Child("listSlot" + j, shelf, 400f, 150f - 40f * j).transform;
            }
            for (int k = 0; k < ItemsPerCategory; k++)
            {
                GameObject entry = Child("entry" + k, list.gameObject, -1000f, 0f);
                GameObject check = Child("check", entry, 0f, 0f, false);
                GameObject item = Child("Item" + k, shelf, -350f + 100f * k, 250f);
                SpawnMove spawn = item.AddComponent<SpawnMove>();
                spawn.childNumber = k;
                spawn.checkMark = check;
                spawn.clickTutorial = Child("clickTutorial", item, 0f, 40f, false);
                item.AddComponent<Button>().interactable = false;
                Disabled<BoxCollider2D>(item).size = new Vector2(50f, 50f);
                TransitionMove fly = item.AddComponent<TransitionMove>();
                fly.runOnStart = false;
                fly.duration = 0.5f;
                list.items[k] = item;
            }
            shopping.background[category] = shelf;
            shopping.orderControllers[category] = list;
        }
        // Blanks.Fill gives each public engine-object field still null a blank placeholder, or an
        // array of 20, where Unity would load the prefab's own objects.
        Blanks.Fill(shopping);
        return go;
    }

    static GameObject BuildGamePlay(Transform holder)
    {
        GameObject go = Child("GamePlay", holder.gameObject, 0f, 0f);
        GamePlay gamePlay = go.AddComponent<GamePlay>();
        gamePlay.calculator = Blanks.Create("calculator", go.transform, false);
        Calculator till = gamePlay.calculator.AddComponent<Calculator>();
        gamePlay.addButton = till.addButton;

        gamePlay.orderControllers = new OrderController[2];
        for (int category = 0; category < 2; category++)
        {
            OrderController belt = Child("belt" + category, go, 0f, 0f, false).AddComponent<OrderController>();
            belt.range = ItemsPerCategory;
            belt.calculatorButtons = till.buttons;
            // The belt items are the shelf items, in the same order.
            for (int k = 0; k < ItemsPerCategory; k++)
            {
                GameObject item = Child("BeltItem" + k, belt.gameObject, 500f, 0f, false);
                Move(item, 500f, 150f, false, belt.OrderAtFinalPosition);
                Disabled<OrderDragable>(item);
                Disabled<TransitionScale>(item);
                Child("price" + k, Child("priceTag", item, 0f, 30f), 0f, 0f).AddComponent<Text>();
                Box(item, 50f);
            }
            gamePlay.orderControllers[category] = belt;
        }

        GameObject bag = Child("Bag", go, -300f, -150f);
        Box(bag, 100f);
        Disabled<TransitionScale>(bag);

        Customer customer = Child("customers", go, 0f, 200f).AddComponent<Customer>();
        customer.customers = new Animation[MostCustomers];
        customer.wallet = new GameObject[MostCustomers];
        gamePlay.receipt = new GameObject[MostCustomers];
        for (int i = 0; i < MostCustomers; i++)
        {
            GameObject person = Child("customer" + i, customer.gameObject, 600f, 0f, false);
            customer.customers[i] = person.AddComponent<Animation>();
            Move(person, 600f, 0f, true, customer.CustomerStandOnCounter);
            Move(person, 0f, -600f, false, customer.NextCustomerAppear);
            customer.wallet[i] = Child("wallet", person, 0f, 0f);
            Box(customer.wallet[i], 60f);
            Disabled<TransitionScale>(customer.wallet[i]);

            GameObject receipt = Child("reciept", go, 300f, -250f, false);
            receipt.AddComponent<Image>().fillAmount = 0f;
            Disabled<OrderDragable>(receipt);
            Disabled<TransitionScale>(receipt);
            Box(receipt, 40f);
            gamePlay.receipt[i] = receipt;
        }

        gamePlay.cashMachineOpen = Child("cashMachine", go, 350f, -50f, false);
        Box(gamePlay.cashMachineOpen, 80f);
        Disabled<TransitionScale>(gamePlay.cashMachineOpen);
        gamePlay.cardMachine = Child("cardMachine", go, 350f, 100f, false);
        Box(gamePlay.cardMachine, 80f);
        gamePlay.cardMachineClosed = Child("cardMachineClosed", gamePlay.cardMachine, 0f, 0f);
        Disabled<TransitionScale>(gamePlay.cardMachineClosed);
        Child("cardAccepted", gamePlay.cardMachine, 0f, 0f, false);
        customer.cash = Currency("cash", go, -100f, gamePlay.cashMachineOpen);
        customer.card = Currency("card", go, 100f, gamePlay.cardMachine);
        Blanks.Fill(gamePlay);
        return go;
    }

    static GameObject Currency(string name, GameObject parent, float x, GameObject machine)
    {
        GameObject go = Child(name, parent, x, -250f, false);
        go.AddComponent<CurrencyDragable>().itemToCollide = machine;
        go.AddComponent<Image>();
        Disabled<TransitionScale>(go);
        Box(go, 40f);
        return go;
    }
}
