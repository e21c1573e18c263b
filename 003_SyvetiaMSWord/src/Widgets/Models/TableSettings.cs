/*
 * Takes a Word table but keeps nothing from it, because the constructor is empty.
 */
using Microsoft.Office.Interop.Word;

namespace Syvetia.MSWord.Widgets.Models
{
    public class TableSettings
    {
        public TableSettings(Table table)
        {

        }
    }
}
