// Stand-in for the AddinExpress.Extensions namespace, which the add-ins import but take nothing from.
namespace AddinExpress.Extensions
{
    internal static class NamespaceMarker
    {
    }
}
