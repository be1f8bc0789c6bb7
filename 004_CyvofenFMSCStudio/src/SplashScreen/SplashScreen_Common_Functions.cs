/*
 * Declares the delegates for splash screen progress, which is a message with an int progress
 * value, and for handing over an object array.
 */
using System.Windows;
using Cyvofen.FMSCStudio.MainWindow;

namespace Cyvofen.FMSCStudio.SplashScreen 
{
    public delegate void SplashScreenProgress(string message, int progress);

    public delegate void SplashScreenData (object[] olist);
}
