// The start: plays the game's scenes, one command a line from standard input (see README).
new Player().Run(System.Console.In);
