using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the Player's scene afresh for each test, as a new player, and plays through it with the
/// Player's own commands.
/// </summary>
public abstract class Play
{
    protected GameManager game;
    protected StringWriter output = new StringWriter();

    protected Play()
    {
        Console.SetOut(output);
        Frames.Clear();
        PlayerPrefs.DeleteAll();
        OrderController.orderList.Clear();
        Scene.Build();
        game = GameManager.Instance;
    }

    protected static void Run(string command)
    {
        Player.Run(command);
    }

    protected static Stack Menus
    {
        get { return MenuManager.Instance.navigationManager.navigationStacks["menus"]; }
    }

    protected static T Top<T>() where T : BaseMenu
    {
        return Assert.IsType<T>(Menus.Peek());
    }

    /// <summary>What the game printed since the last call.</summary>
    protected string Printed()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    /// <summary>The loading screen, then the current level's target screen over the shop.</summary>
    protected void Launch()
    {
        Run("wait 9");
        Top<Target>();
    }

    /// <summary>Play on the target screen, then each customer's listed items tapped into the cart.</summary>
    protected void Shop()
    {
        Run("click PlayButtonCallBack");
        Run("wait 2.1");
        int customers = Shopping.Instance.customers;
        for (int customer = 0; customer < customers; customer++)
        {
            foreach (int item in new List<int>(OrderController.instance.randomList))
            {
                Run("click Item" + item + " Clone");
            }
            Run("wait 3.6");
        }
        Run("wait 0.1");
    }

    /// <summary>The target screen, the shopping phase, then the first customer at the till.</summary>
    protected void Checkout()
    {
        Launch();
        Shop();
        Run("wait 2.1");
    }

    /// <summary>One customer at the till: each item priced, added and bagged, then paid and handed the receipt.</summary>
    protected void ServeCustomer(string payment, string machine)
    {
        for (int i = 0; i < GamePlay.Instance.noOfItems; i++)
        {
            Run("wait 1.1");
            int item = OrderController.instance.orderActive;
            Run("click calculator EnterCost " + OrderController.instance.orderPrice);
            Run("click calculator AddCost");
            Run("drag BeltItem" + item + " Bag");
        }
        Run("drag " + payment + " " + machine);
        Run("wait 2.1");
        Run("drag reciept wallet");
        Run("wait 1.1");
    }
}
