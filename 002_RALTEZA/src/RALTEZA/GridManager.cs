using System;

namespace RALTEZA
{
    public class GridManager
    {
        /// <summary>
        /// Walks forward from the active row to the first row that is not hidden; if none follows,
        /// the active row stays as it is.
        /// </summary>
        public static void NextButtonHandler(Infragistics.Win.UltraWinGrid.UltraGrid gridObj)
        {
            // With one row or none, or no active row to start from, there is nowhere to move.
            if (gridObj.Rows.Count > 1 && gridObj.ActiveRow != null)
            {
                for (int i = gridObj.ActiveRow.Index + 1; i <= gridObj.Rows.Count - 1; i++)
                {
                    if (gridObj.Rows[i].Hidden == false)
                    {
                        gridObj.ActiveRow = gridObj.Rows[i];
                        break;
                    }
                }
            }
        }
        public static void PreviousButtonHandler(Infragistics.Win.UltraWinGrid.UltraGrid gridObj)
        {
            if (gridObj.Rows.Count > 1 && gridObj.ActiveRow != null)
            {
                for (int i = gridObj.ActiveRow.Index - 1; i >= 0; i--)
                {
                    if (gridObj.Rows[i].Hidden == false)
                    {
                        gridObj.ActiveRow = gridObj.Rows[i];
                        break;
                    }
                }
            }
        }
        public static void FirstButtonHandler(Infragistics.Win.UltraWinGrid.UltraGrid gridObj)
        {
            // Hidden rows are skipped from the top down, so the first visible row becomes active;
            // when every row is hidden, the walk stops at the last one.
            if (gridObj.Rows.Count > 1)
            {
                gridObj.ActiveRow = gridObj.Rows[0];
                int i = 0;
                // Each skipped row is made active along the way before the loop moves past it.
                while (gridObj.Rows[i].Hidden == true && i < gridObj.Rows.Count - 1)
                {
                    i += 1;
                    gridObj.ActiveRow = gridObj.Rows[i];
                }
            }
        }
        /// <summary>
        /// A cell edit marks an unchanged row as updated. DirtyFlag codes as in StrategicObjectives:
        /// 0 unchanged, 1 updated, 2 deleted, 3 inserted.
        /// </summary>
        public static void MarkRowUpdated(Infragistics.Win.UltraWinGrid.UltraGridRow row)
        {
            if (row.Cells["DirtyFlag"].Value.ToString() == "0")
            {
                row.Cells["DirtyFlag"].Value = "1";
            }
        }
        /// <summary>
        /// Asks before deleting the active row: a stored row is hidden and flagged 2 so that the
        /// caller's save deletes it; a new row (3) is only dropped from the grid. True when the
        /// user agreed, and the caller then saves.
        /// </summary>
        public static bool DeleteActiveRow(Infragistics.Win.UltraWinGrid.UltraGrid gridObj)
        {
            Infragistics.Win.UltraWinGrid.UltraGridRow r = gridObj.ActiveRow;
            if (r == null)
            {
                System.Windows.Forms.MessageBox.Show("Please select a single row to delete.");
                return false;
            }
            if (System.Windows.Forms.MessageBox.Show("Do you want to delete this row and save all other pending changes?", "Delete Row", System.Windows.Forms.MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes)
            {
                return false;
            }
            if (r.Cells["DirtyFlag"].Value.ToString() == "3")
            {
                r.Delete(false);
            }
            else
            {
                r.Hidden = true;
                r.Cells["DirtyFlag"].Value = "2";
            }
            return true;
        }
        public static void LastButtonHandler (Infragistics.Win.UltraWinGrid.UltraGrid gridObj)
        {
            if (gridObj.Rows.Count > 1)
            {
                if (gridObj.Rows.Count > 1)
                {
                    // Starts at the final index and steps back past hidden rows, stopping at the
                    // first row when every row is hidden.
                    int i = gridObj.Rows.Count - 1;
                    gridObj.ActiveRow = gridObj.Rows[i];
                    while (gridObj.Rows[i].Hidden == true && i > 0)
                    {
                        i -= 1;
                        gridObj.ActiveRow = gridObj.Rows[i];
                    }
                }

            }
        }
    }
}
