/*
 * Runs each input line as a game command until input ends or the game quits.
 */
using System;
using UnityEngine;

Game.Start();
string line;
while (!Application.quitting && (line = Console.ReadLine()) != null)
{
    Game.Run(line);
}
if (Application.quitting)
{
    Console.WriteLine("quit");
}
