/*
 * Creates the game and exposes it statically for GameObject and Game.
 */
namespace SimpleMonoGame
{
    class Program
    {
        public static Game game;

        static void Main(string[] args)
        {
            game = new Game();
            game.Run();
        }
    }
}
