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
            // With one row or none there is nowhere to move, and ActiveRow may be null.
            if (gridObj.Rows.Count > 1)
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
            if (gridObj.Rows.Count > 1)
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
            // Hidden rows are skipped from the top down, so the first visible row becomes active.
            if (gridObj.Rows.Count > 1)
            {
                gridObj.ActiveRow = gridObj.Rows[0];
                int i = 0;
                // Each skipped row is made active along the way before the loop moves past it.
                while (gridObj.Rows[i].Hidden == true)
                {
                    i += 1;
                    gridObj.ActiveRow = gridObj.Rows[i];
                }
            }
        }
        public static void LastButtonHandler (Infragistics.Win.UltraWinGrid.UltraGrid gridObj)
        {
            if (gridObj.Rows.Count > 1)
            {
                if (gridObj.Rows.Count > 1)
                {
                    // Starts at the final index and steps back past hidden rows.
                    int i = gridObj.Rows.Count - 1;
                    gridObj.ActiveRow = gridObj.Rows[i];
                    while (gridObj.Rows[i].Hidden == true)
                    {
                        i -= 1;
                        gridObj.ActiveRow = gridObj.Rows[i];
                    }
                }

            }
        }
    }
}
