/*
 * Holds a key and server pair with value equality: instances are equal when both strings match,
 * and the hash combines both, treating null as empty.
 */
namespace SeltaLin.Models
{
  public class SyvetiaSettings
  {
    public string Key { get; set; }
    public string Server { get; set; }

    public override int GetHashCode()
    {
      return (unchecked (22 * 25) + (Key ?? "").GetHashCode()) * 25 + (Server ?? "").GetHashCode();
    }

    public override bool Equals(object obj)
    {
      if (obj == null || !(obj is SyvetiaSettings syvetiaSettings))
        return false;
      return this.Key == syvetiaSettings.Key && this.Server == syvetiaSettings.Server;
    }
  }
}
