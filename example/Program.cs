using System;
using UnityEngine;

// Starts the campaign screen, clicks the campaign item given first and shows the region index given second (default 0 0),
// then prints what the views' targets hold.
internal static class Program
{
    private static void Main(string[] args)
    {
        int item = args.Length > 0 ? int.Parse(args[0]) : 0;
        int region = args.Length > 1 ? int.Parse(args[1]) : 0;
        var screen = new CampaignScreen();

        var items = screen.Items();
        for (int i = 0; i < items.Count; i++)
            Console.WriteLine($"item {i}: {Name(items[i].GetComponent<Rentetor.Tools.ValueTarget.SpriteTarget>().GetValue)}");

        items[item].Select();
        screen.RegionIndex.SetValue(region);
        Console.WriteLine($"clicked item {item}: selected campaign shows {Name(screen.SelectedSprite.GetValue)}");
        Console.WriteLine($"region {region}: sprite {Name(screen.RegionSprite.GetValue)}, credits per mission {screen.CreditPerMission.GetValue}, " +
                          $"credits for the boss {screen.CreditBossKill.GetValue}, tokens for the boss {screen.TokenBossKill.GetValue}");
    }

    private static string Name(Sprite sprite) => sprite ? sprite.name : "none";
}
