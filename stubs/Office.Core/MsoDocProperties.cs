// Stand-in for Office's Microsoft.Office.Core.MsoDocProperties (the type of a custom document property).

namespace Microsoft.Office.Core
{
    /// <summary>
    /// The numbers must equal Office's own. Pass one as the Type argument to
    /// DocumentProperties.Add.
    /// </summary>
    public enum MsoDocProperties
    {
        msoPropertyTypeNumber = 1,
        msoPropertyTypeBoolean = 2,
        msoPropertyTypeDate = 3,
        msoPropertyTypeString = 4,
        msoPropertyTypeFloat = 5,
    }
}
