using System.ServiceProcess;

namespace ProDeletor
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the service; the service host takes the service from Run.
        /// </summary>
        static void Main()
        {
            ServiceBase.Run(new ProDeletorService());
        }
    }
}
