/*
 * Starts the editor: creates the game, runs it until it exits, then disposes it.
 */
using System;

namespace GatewaysEditor
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            using (Game1 game = new Game1())
            {
                game.Run();
            }
        }
    }
}
