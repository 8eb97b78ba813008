using System;
using System.Linq;

namespace ContObjectExample
{
    /// <summary>
    /// Example host of the ContObject library:
    /// ContObjectExample.exe web|mail [hold] settings-file...
    /// Each settings file is processed by the route chosen; with hold, the jobs are queued and then
    /// released together, which sends the first queued image.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: ContObjectExample.exe web|mail [hold] settings-file...");
                return 1;
            }
            ContObject.ContObject controller = new ContObject.ContObject();
            controller.isWebClient = args[0] == "web";
            controller.ishold = args[1] == "hold";
            foreach (string settingsFile in args.Skip(controller.ishold ? 2 : 1))
                controller.ProcessArgument(settingsFile);
            if (controller.ishold && controller.count > 0)
            {
                Console.WriteLine("Releasing " + controller.count + " queued job(s)");
                controller.ProcessArgument(controller.arraylist[0].ToString(), 1);
            }
            return 0;
        }
    }
}
