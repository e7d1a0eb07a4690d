// Starts the game and plays the actions read from standard input, one a line, until the input ends.
// An argument "offline" or "online" sets the network that the game sees; without one, this machine's.
using System;
using UnityEngine;

if (args.Length > 0)
    Application.internetReachability = args[0] == "offline" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
Player player = new Player();
for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
    player.Do(line);
