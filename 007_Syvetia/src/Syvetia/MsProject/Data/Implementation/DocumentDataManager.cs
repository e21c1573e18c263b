/*
 * Keeps one cached DocumentData and stores it as JSON in a custom document property of an MS
 * Project file. LoadData reads the property into the cache and GetActiveDocumentData loads lazily
 * from the active project. SaveData writes the cache back by replacing the property, then nudges
 * the project's Comments so MS Project sees unsaved changes. Every helper releases the COM objects
 * it obtains. When no project is passed, the active project is fetched and released, while a
 * passed-in project stays the caller's to release.
 */
using Microsoft.Office.Interop.MSProject;
using Microsoft.Office.Core;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Syvetia.MsProject.Data.Implementation
{
    public class DocumentDataManager : ComBase, IDocumentDataManager
    {
        /// <summary>
        /// Name of the custom document property that holds the serialized DocumentData.
        /// </summary>
        private const string SyvetiaDataKey = "SyvetiaData";

        /// <summary>
        /// A single cache that holds whichever project LoadData read last. It is null until the
        /// first load, and the other methods read and write it.
        /// </summary>
        private DocumentData _activeDocumentData;

        /// <summary>
        /// Loads Syvetia data from the project
        /// </summary>
        /// <param name="project"></param>
        public void LoadData(Project project = default)
        {
            var data = GetDocumentProperty(SyvetiaDataKey, project);
            // A missing property, a missing project or blank text all yield a fresh empty
            // DocumentData, so the cache is never null after a load.
            if (string.IsNullOrWhiteSpace(data))
            {
                _activeDocumentData = new DocumentData();
                return;
            }

            DocumentData documentData = JsonConvert.DeserializeObject<DocumentData>(data);
            // JSON text "null" deserializes to null, hence the fallback.
            _activeDocumentData = documentData ?? new DocumentData();
        }

        /// <summary>
        /// Forces MS Project to recognise there are unsaved changes to the project, so the next time the project is saved the
        /// data set above will be saved
        /// </summary>
        /// <param name="project"></param>
        private static void FlagDataAsChanged(_IProjectDoc project)
        {
            // Toggles a trailing space so the text changes without growing: "abc" becomes "abc "
            // and "abc " becomes "abc". Null or non-string Comments become a single space.
            var comments = project.Comments as string;
            if (comments == default)
            {
                project.Comments = " ";
                return;
            }
            project.Comments = comments.EndsWith(" ") ? comments.Substring(0, comments.Length - 1) : comments + " ";
        }

        public void SaveData(Project project = default, bool documentIsBeingSaved = false)
        {
            // Nothing has been loaded yet, so there is nothing to save.
            if (_activeDocumentData == default)
            {
                return;
            }

            var releaseProjectReference = false;
            if (project == default)
            {
                releaseProjectReference = true;
                project = ProjectApp.ActiveProject;
            }

            if (project == default)
            {
                return;
            }

            try
            {
                var jsonData = JsonConvert.SerializeObject(_activeDocumentData);
                SetDocumentProperty(SyvetiaDataKey, jsonData, project);

                // During a save the new property is written as part of that save, so the dirty
                // flag is only needed outside one.
                if (!documentIsBeingSaved)
                {
                    FlagDataAsChanged(project);
                }
            }
            finally
            {
                // Only the reference fetched here is released; a caller's project is left alone.
                if (releaseProjectReference)
                {
                    if (Marshal.IsComObject(project)) Marshal.ReleaseComObject(project);
                }
            }
        }

        public DocumentData GetActiveDocumentData()
        {
            // The first call loads from the active project.
            if (_activeDocumentData == default)
            {
                LoadData();
            }

            return _activeDocumentData;
        }

        public void CheckForLegacySyncKey(Project project)
        {
            // Interpolation turns null Comments into an empty string.
            var comments = $"{project.Comments}";
            if (string.IsNullOrWhiteSpace(comments))
            {
                return;
            }
            // On a match the whole Comments field is cleared, not just the key, after the user is
            // told.
            if (comments.Contains("acuitekey="))
            {
                System.Windows.Forms.MessageBox.Show("This project has previously been synced with Syvetia via use of a 'Sync Key'. " +
                    "These keys are no longer required - the connection with Syvetia can be managed entirely from the Syvetia menu at the top of the screen. " +
                    $"{Environment.NewLine}" +
                    $"{Environment.NewLine}" +
                    "The existing sync key has been removed from this project - please connect to Syvetia and select your project to continue.", "Syvetia",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                project.Comments = string.Empty;
            }
        }

        /// <summary>
        /// Returns the property's value, or null when there is no project or no property with that
        /// key.
        /// </summary>
        private string GetDocumentProperty(string key, Project project = default)
        {
            var releaseProjectReference = false;
            DocumentProperties properties = default;
            DocumentProperty writeableProperty = default;

            try
            {
                if (project == default)
                {
                    releaseProjectReference = true;
                    project = ProjectApp.ActiveProject;
                }

                if (project == default)
                {
                    return default;
                }

                properties = (DocumentProperties)project.CustomDocumentProperties;
                writeableProperty = FindDocumentProperty(properties, key);
                return writeableProperty?.Value;
            }
            finally
            {
                // Releases the property, then the collection, then the project, but the project
                // only if it was fetched here.
                if (writeableProperty != null)
                {
                    if (Marshal.IsComObject(writeableProperty)) Marshal.ReleaseComObject(writeableProperty);
                }
                if (properties != default)
                {
                    if (Marshal.IsComObject(properties)) Marshal.ReleaseComObject(properties);
                }
                if (releaseProjectReference && project != default)
                {
                    if (Marshal.IsComObject(project)) Marshal.ReleaseComObject(project);
                }
            }
        }

        private void SetDocumentProperty(string key, string value, Project project = default)
        {
            var releaseProjectReference = false;            
            DocumentProperties properties = default;
            DocumentProperty writeableProperty = default;
            try
            {
                if (project == default)
                {
                    releaseProjectReference = true;
                    project = ProjectApp.ActiveProject;
                }
                properties = (DocumentProperties)project.CustomDocumentProperties;
                writeableProperty = FindDocumentProperty(properties, key);
                // An existing property is deleted and released, then re-added as an unlinked
                // string property with the new value.
                if (writeableProperty != default)
                {
                    writeableProperty.Delete();
                    if (Marshal.IsComObject(writeableProperty)) Marshal.ReleaseComObject(writeableProperty);
                }
                writeableProperty = properties.Add(key, false, MsoDocProperties.msoPropertyTypeString, value);
            }
            finally
            {
                if (writeableProperty != null)
                {
                    if (Marshal.IsComObject(writeableProperty)) Marshal.ReleaseComObject(writeableProperty);
                }
                if (properties != default)
                {
                    if (Marshal.IsComObject(properties)) Marshal.ReleaseComObject(properties);
                }
                if (releaseProjectReference && project != default)
                {
                    if (Marshal.IsComObject(project)) Marshal.ReleaseComObject(project);
                }
            }
        }

        /// <summary>
        /// Scans the collection linearly and releases each item that does not match. The match is
        /// returned unreleased, so the caller must release it. Returns null when no name matches.
        /// </summary>
        private static DocumentProperty FindDocumentProperty(DocumentProperties properties, string key)
        {
            foreach (DocumentProperty property in properties)
            {
                if (property.Name == key)
                {
                    return property;
                }
                if (Marshal.IsComObject(property)) Marshal.ReleaseComObject(property);
            }
            return default;
        }
    }
}
