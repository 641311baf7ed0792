/// <summary>
/// Holds one compile-time version string constant shared across the assembly.
/// </summary>
static class Constants
{
 public const string cVersion = "10311";
}
