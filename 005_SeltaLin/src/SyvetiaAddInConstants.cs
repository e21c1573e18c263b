/*
 * Defines three public string constants, each value the field's own name prefixed with "Key".
 */
namespace SeltaLin
{
    public class SyvetiaAddInConstants
    {
        public const string SyvetiaSyncOnSave = "KeySyvetiaSyncOnSave";
        public const string SyvetiaKey = "KeySyvetiaKey";
        public const string SyvetiaServer = "KeySyvetiaServer";
    }
}
