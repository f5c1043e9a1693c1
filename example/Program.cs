// Starts the game at the title and plays it with keys typed on standard input, a line at a time: the keys
// held (Left, Right, Up, Down, Z, X, C joined by +, or - for none) and how many seconds to hold them.
using System;

Console.WriteLine(Game.Begin());
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine(Game.Play(line));
}
