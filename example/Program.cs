// The start: plays a build of three levels from the main menu to a level's finish and back.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Host.Start(3);
Host.MainMenu menu = Host.BuildMainMenu();
PrintMenu(menu);

Console.WriteLine("Click level 1");
// The list's first child is level 1's button; Host.Click does nothing when that button is locked.
Host.Click(menu.list.transform.GetChild(0).GetComponent<Button>());
Console.WriteLine($"Scene: {SceneManager.GetActiveScene().name}");
Host.Level level = Host.BuildLevel();

// Red gets three star balls, blue one star ball and two plain ones, three balls for each bucket.
Host.Fill(level.red, Color.red, true, true, true);
Host.Fill(level.blue, Host.Blue, true, false, false);
int frames = 0;
// The cap of 100 frames ends the loop even if the finish menu never opens.
while (!level.finishMenu.GetComponent<Canvas>().enabled && frames < 100)
{
    Engine.Frame();
    frames++;
}
Console.WriteLine($"Finish menu open after {frames} frame(s)");
Console.WriteLine($"  red bucket shows {level.red.GetComponentInChildren<TextMesh>().text}, blue bucket shows {level.blue.GetComponentInChildren<TextMesh>().text}");
Console.WriteLine($"  stars won: {level.finishMenu.starsAnim.parameters["Stars"]}");
Console.WriteLine($"  next level offered: {level.finishMenu.nextLevelButton.interactable}");

Console.WriteLine("Back to the main menu");
level.finishMenu.GoToMainMenu();
// The menu is rebuilt by the host after leaving, since a scene load only clears the old objects.
PrintMenu(Host.BuildMainMenu());

static void PrintMenu(Host.MainMenu menu)
{
    Console.WriteLine($"{SceneManager.GetActiveScene().name}: {menu.stars.text} star(s) in all");
    for (int i = 0; i < menu.list.transform.childCount; i++)
    {
        var button = menu.list.transform.GetChild(i).GetComponent<LevelLoadButton>();
        // A star marker counts when its own object is active.
        int stars = new[] { button.star1, button.star2, button.star3 }.Count(s => s.gameObject.activeSelf);
        Console.WriteLine($"  {button.name}: {(button.GetComponent<Button>().interactable ? "open" : "locked")}, {stars} star(s)");
    }
}
