/*
 * Declares an empty internal class with no members or behavior.
 */
namespace SeltaLin.Helpers
{
  internal class AddinVersion
  {
  }
}
