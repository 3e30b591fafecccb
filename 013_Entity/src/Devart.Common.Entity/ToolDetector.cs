/*
 * Identifies which host process is running the code and caches the result in a static field the
 * first time CurrentTool is called. The lower-cased process name selects the tool kind. For the
 * dotnet host, the entry assembly's name refines the result to one of the EF command-line tools.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace Devart.Common.Entity
{
  internal static class ToolDetector
  {
    private static ToolKind currentTool;

    public static ToolKind CurrentTool()
    {
      // Detection runs while the cached value is Undefined; a failed detection stores Unknown, so
      // it is not retried.
      if (currentTool == ToolKind.Undefined)
        DetectTool();
      return currentTool;
    }

    private static void DetectTool()
    {
      string processName = null;
      try
      {
        processName = GetProcessName();
      }
      catch (Exception)
      {
        currentTool = ToolKind.Unknown;
        return;
      }

      switch (processName)
      {
        case "devenv":
        case "entitydeveloper":
        case "entitydeveloper.vshost":
          currentTool = ToolKind.VisualStudio;
          break;
        case "edmgen":
        case "edmgen2":
          currentTool = ToolKind.EdmGen;
          break;
        case "migrate":
        case "ef6":
          currentTool = ToolKind.Migrate;
          break;
        case "dotnet":
          currentTool = ToolKind.DotNet;
          // The result stays DotNet if the entry assembly name is neither ef nor ef6 or cannot be
          // read, for example when there is no entry assembly.
          try
          {
            string entryName = GetEntryAssemblyName();
            if (entryName == "ef")
              currentTool = ToolKind.DotNetEF;
            else if (entryName == "ef6")
              currentTool = ToolKind.DotNetEF6;
          }
          catch
          {
          }
          break;
        default:
          currentTool = ToolKind.Other;
          break;
      }
    }

    private static string GetProcessName()
    {
      Process process = Process.GetCurrentProcess();
      string name = process.ProcessName;
      // When ProcessName is empty, the name comes from the main module's file name without its
      // extension, lower-cased the same way.
      if (string.IsNullOrEmpty(name))
      {
        string fileName = process.MainModule.FileName;
        name = Path.GetFileNameWithoutExtension(fileName).ToLowerInvariant();
      }
      else
        name = name.ToLowerInvariant();

      return name;
    }

    private static string GetEntryAssemblyName()
    {
      return Assembly.GetEntryAssembly().GetName().Name;
    }
  }
}
