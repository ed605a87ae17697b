// The start program: stands in for the Unity player. It builds the first scene (FirstScene),
// then runs the engine stand-in's player loop and reads the player's typed commands.
using System;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            FirstScene.build(args);
            Commands commands = new Commands(Console.Out);
            string line;
            while ((line = Console.ReadLine()) != null) {
                if (!commands.run(line)) break;
            }
        }
    }
}
