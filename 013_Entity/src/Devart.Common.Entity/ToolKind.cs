namespace Devart.Common.Entity
{
  // The program that loaded the provider (ToolDetector).
  internal enum ToolKind
  {
    Undefined,
    Unknown,
    VisualStudio,
    EdmGen,
    Migrate,
    DotNet,
    DotNetEF,
    DotNetEF6,
    Other
  }
}
