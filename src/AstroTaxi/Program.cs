/*
 * Entry point that installs a handler for unhandled exceptions and then runs the game inside a
 * using block, so the game is disposed when Run returns.
 */
using System;
using System.IO;

namespace AstroTaxi
{
    static class Program
    {
        static void Main(string[] args)
        {
            // The handler is subscribed before the game is constructed, so a crash in the
            // constructor or in Run is also written to the file.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            using (Game1 game = new Game1())
            {
                game.Run();
            }
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            System.Exception ex = (System.Exception)e.ExceptionObject;
            // The relative path resolves against the current working directory. This constructor
            // overwrites any earlier stderr.txt, so only the latest crash is kept.
            StreamWriter sw = new StreamWriter("stderr.txt");
            sw.WriteLine("Whoops! Please contact the developers (support@studio.example) with the following information:\n\n" + ex.Message + ex.StackTrace);
            sw.Close();
        }
    }
}
