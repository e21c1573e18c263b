namespace Syvetia.MSExcel.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A grid of integer counts, indexed [row][column], with a header for each row and each column.
    /// </summary>
    public class UpdateConsultantInspectionsActionsRequest
    {
        public int ProjectId { get; set; }

        public DateTime AsAtDate { get; set; }

        public string[] ColumnHeaders { get; set; }

        public string[] RowHeaders { get; set; }

        public List<List<int>> CellMatrix { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateConsultantInspectionsActionsRequest"/> class.
        /// </summary>
        /// <param name="projectId">
        /// The project id.
        /// </param>
        /// <param name="asAtDate">
        /// The as at date.
        /// </param>
        /// <param name="numRows">
        /// The num rows.
        /// </param>
        /// <param name="numColumns">
        /// The num columns.
        /// </param>
        public UpdateConsultantInspectionsActionsRequest(int projectId, DateTime asAtDate, int numRows, int numColumns)
        {
            this.ProjectId = projectId;
            this.AsAtDate = asAtDate;
            // Header arrays are sized to match the grid. Their entries stay null until they are
            // filled in.
            this.ColumnHeaders = new string[numColumns];
            this.RowHeaders = new string[numRows];

            // A 2 by 3 request starts as [[0,0,0],[0,0,0]]. Negative sizes throw.
            this.CellMatrix = new List<List<int>>(numRows);

            for (int i = 0; i < numRows; i++)
            {
                this.CellMatrix.Add(new List<int>(numColumns));

                for (int j = 0; j < numColumns; j++)
                {
                    this.CellMatrix[i].Add(0);
                }
            }
        }
    }
}
