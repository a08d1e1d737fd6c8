/*
 * Keeps one static WPF Frame reachable from any class without passing it around.
 */
using System.Windows.Controls;

namespace DemoProb.Classes
{
    class FrameMain
    {
        public static Frame Frame;
    }
}
