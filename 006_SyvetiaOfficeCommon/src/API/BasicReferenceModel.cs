/*
 * Pairs an identifier of any type T with a display name.
 */
namespace Syvetia.Office.Common.API
{
    public class BasicReferenceModel<T>
    {
        public T Id { get; set; }
        public string Name { get; set; }
    }
}
