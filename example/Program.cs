// The host: builds the scene given as the argument (a build index, 0..5), then plays the moves read
// from standard input, printing the level's state after each.
using System;

int scene = args.Length > 0 ? int.Parse(args[0]) : 0;
return Example.Host.Run(scene, Console.In, Console.Out);
