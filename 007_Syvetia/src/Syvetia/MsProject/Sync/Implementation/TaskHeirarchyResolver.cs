/*
 * Maps outline numbers to task names and turns an outline number into a backslash-joined path of
 * its ancestors' names.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.MSProject;

namespace Syvetia.MsProject.Sync.Implementation
{
    public class TaskHeirarchyResolver : ITaskHeirarchyResolver
    {
        private readonly Dictionary<string, string> _relations = new Dictionary<string, string>();

        public TaskHeirarchyResolver(IEnumerable<Task> tasks)
        {
            // Null tasks are skipped, and a duplicate outline number makes Add throw
            // ArgumentException.
            foreach (var task in tasks.Where(x => x != null))
            {
                _relations.Add(task.OutlineNumber, task.Name);
            }
        }

        public string GetHierarchyName(string outlineNumber)
        {
            return GetTaskHierarchyName(outlineNumber, _relations);
        }

        private static string GetTaskHierarchyName(string outlineLevel, IReadOnlyDictionary<string, string> relations)
        {
            var parents = GetParentOutlineLevels(outlineLevel);

            var result = new List<string>();
            foreach (var parent in parents)
            {
                relations.TryGetValue(parent, out var parentName);
                // An ancestor that is missing or has an empty name appears as the literal text
                // "null".
                result.Add(!string.IsNullOrEmpty(parentName) ? parentName : "null");
            }

            return string.Join("\\", result.ToArray());
        }

        /// <summary>
        /// For "1.2.3" this yields "1" and "1.2", and the task's own number is left out. A
        /// top-level "4" yields nothing, which gives an empty hierarchy name.
        /// </summary>
        private static IEnumerable<string> GetParentOutlineLevels(string level)
        {
            var subLevels = new List<string>();

            for (var i = 0; i < level.Length; i++)
            {
                if (level[i] == '.') subLevels.Add(level.Substring(0, i));
            }

            return subLevels.ToArray();
        }
    }
}
