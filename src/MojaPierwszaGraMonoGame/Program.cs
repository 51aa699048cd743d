using System;

namespace MojaPierwszaGraMonoGame
{
#if WINDOWS || LINUX
    /// <summary>
    /// The main class.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            bool isNew;
            System.Threading.Mutex m =
              new System.Threading.Mutex(true, "MojaPierwszaGraMonoGame", out isNew);
            if (!isNew)
            {
                Console.Beep();
                return;
            }
            else
           
            using (var game = new Game1())
                game.Run();
            m.ReleaseMutex();
        }
    }
#endif
}
