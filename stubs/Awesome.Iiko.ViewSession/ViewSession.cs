// Stand-in for Awesome.Iiko.ViewSession, the session in which the plug-in's WPF windows run:
// a dispatcher on its own STA thread, without WPF itself.
using System.Threading;
using System.Windows.Threading;

namespace Awesome.Iiko.ViewSession
{
    public static class ViewSession
    {
        private static Dispatcher dispatcher;

        public static void Initialize()
        {
            using (var started = new ManualResetEventSlim())
            {
                var thread = new Thread(() =>
                {
                    dispatcher = Dispatcher.CurrentDispatcher;
                    started.Set();
                    Dispatcher.Run();
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.IsBackground = true;
                thread.Start();
                started.Wait();
            }
        }

        public static void Shutdown()
        {
            dispatcher?.InvokeShutdown();
        }
    }
}
