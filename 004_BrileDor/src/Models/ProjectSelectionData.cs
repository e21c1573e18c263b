/*
 * Carries a project choice: a flag for the default project and a list of project ids.
 */
using System.Collections.Generic;

namespace BrileDor.Models
{
    public class ProjectSelectionData
    {
        public bool UseDefaultProject { get; set; }
        public List<int> ProjectIds { get; set; }
    }
}
