// The start: does AutoCAD's part for the MEPIFCDictEdit plug-in and no more. It loads MEPIFCDictEdit.dll,
// calls Initialize() on its IExtensionApplication, runs the command named on the command line (default
// IFCDictionaryEditor) from the type that [assembly: CommandClass] names, and calls Terminate() at the end.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.Runtime;

namespace AcadHost
{
  public static class Program
  {
    public const string DefaultCommand = "IFCDictionaryEditor";

    [STAThread]
    public static int Main(string[] args)
    {
      Assembly plugin = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MEPIFCDictEdit.dll"));
      IExtensionApplication application = Initialize(plugin);
      try
      {
        return RunCommand(plugin, args.Length > 0 ? args[0] : DefaultCommand) ? 0 : 1;
      }
      finally
      {
        application.Terminate();
      }
    }

    public static IExtensionApplication Initialize(Assembly plugin)
    {
      Type type = plugin.GetTypes().First(t => typeof(IExtensionApplication).IsAssignableFrom(t) && !t.IsAbstract);
      IExtensionApplication application = (IExtensionApplication)Activator.CreateInstance(type);
      application.Initialize();
      return application;
    }

    public static bool RunCommand(Assembly plugin, string name)
    {
      foreach (CommandClassAttribute commandClass in plugin.GetCustomAttributes<CommandClassAttribute>())
      {
        foreach (MethodInfo method in commandClass.Type.GetMethods())
        {
          CommandMethodAttribute command = method.GetCustomAttribute<CommandMethodAttribute>();
          if (command != null && string.Equals(command.GlobalName, name, StringComparison.OrdinalIgnoreCase))
          {
            method.Invoke(method.IsStatic ? null : Activator.CreateInstance(commandClass.Type), null);
            return true;
          }
        }
      }
      Console.Error.WriteLine("Unknown command: " + name);
      return false;
    }
  }
}
