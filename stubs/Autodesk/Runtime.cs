// Stand-in for AutoCAD's Autodesk.AutoCAD.Runtime: the attributes and interface by which AutoCAD finds a plug-in's commands.
using System;

namespace Autodesk.AutoCAD.Runtime
{
  /// <summary>Names the class that holds an assembly's command methods.</summary>
  [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
  public sealed class CommandClassAttribute : Attribute
  {
    public CommandClassAttribute(System.Type type) { Type = type; }
    public System.Type Type { get; }
  }

  [Flags]
  public enum CommandFlags
  {
    Modal = 0
  }

  /// <summary>Marks a method as the command GlobalName of the command group GroupName.</summary>
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class CommandMethodAttribute : Attribute
  {
    public CommandMethodAttribute(string groupName, string globalName, CommandFlags flags)
    {
      GroupName = groupName;
      GlobalName = globalName;
      Flags = flags;
    }
    public string GroupName { get; }
    public string GlobalName { get; }
    public CommandFlags Flags { get; }
  }

  /// <summary>Implemented by a plug-in: AutoCAD calls Initialize when it loads the assembly and Terminate when it quits.</summary>
  public interface IExtensionApplication
  {
    void Initialize();
    void Terminate();
  }
}
