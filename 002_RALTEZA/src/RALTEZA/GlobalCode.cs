using System;

namespace RALTEZA
{
	internal class GlobalCode
	{
		/// <summary>
		/// Compares the first column of each DataRowView item with value. With no match, the
		/// selection is left as it was. Items must be DataRowView or the cast throws.
		/// </summary>
		public static  void ComboSetValue(System.Windows.Forms.ComboBox cmb, int value)
		{
			System.Data.DataRowView dr;
			for(int i = 0; i < cmb.Items.Count; i ++)
			{
				dr = (System.Data.DataRowView)cmb.Items[i];
				if(
					System.Convert.ToInt32(dr[0]) == value
					)
				{
					cmb.SelectedIndex = i;
					break;
				}
			}
		}
		
		public static void TextBoxInteger(System.Windows.Forms.TextBox txt, int min, int max)
		{
			int val = 0; //store the value of the txtbox as an integer
			string tempString = txt.Text;
			// Strips every non-digit, including a minus sign, so "-5" becomes 5 and "1.5" becomes
			// 15.
			string pattern = "[^0-9]*";
			//first, "clean" the value.
			tempString = System.Text.RegularExpressions.Regex.Replace
				(tempString, pattern, string.Empty);
			
			//If tempString is empty, don't convert it to an integer
			if(tempString == "") {
				txt.Text = tempString;
				return;
			}
			//once it has been cleaned, change it to an integer.  
			//If this can't be done, clear the text box.
			try {
				val = int.Parse(tempString);
				// -1 means no bound on that side. A value above Int32 range fails Parse and clears
				// the box instead of clamping.
				if(min != -1 && val < min) 
				{
					val = min;
				}
				if(max != -1 && val > max)
				{
					val = max;
				}
				txt.Text = val.ToString();
			}
			catch(Exception) {
				txt.Text = "";
			}
		}

		public static int ToInt32(object num)
		{
			if(num == null)
			{
				return 0;
			}
			string val = num.ToString();
			// Dots and minus signs survive cleaning, so "1.5" fails int.Parse and returns 0 rather
			// than 1. "$1,200" becomes 1200.
			string pattern = "[^0-9\\.\\-]*";
			//first, "clean" the value.
			val = System.Text.RegularExpressions.Regex.Replace
				(val, pattern, string.Empty);
						
			//once it has been cleaned, change it to an integer.  
			//If this can't be done, return 0.
			try {
				return int.Parse(val);
			}
			catch(Exception) {
				return 0;
			}
		}

		public static decimal ToDecimal(object num)
		{
			if(num == null)
			{
				return 0;
			}
			string val = num.ToString();
			// Parse uses the current culture, so where the decimal separator is a comma, "1.5" may
			// not parse as one and a half.
			string pattern = "[^0-9\\.\\-]*";
			//first, "clean" the value.
			val = System.Text.RegularExpressions.Regex.Replace
				(val, pattern, string.Empty);
			
			//once it has been cleaned, change it to a decimal.  
			//If this can't be done, return 0.
			try {
				return decimal.Parse(val);
			}
			catch(Exception) {
				return 0;
			}
		}

		public static string ToString(object value)
		{
			if( value == null || value == System.DBNull.Value)
			{
				return "";
			}
			try
			{
				return value.ToString();
			}
			catch(Exception)
			{
				return "";
			}

		}

		public static string ToDateString(object value)
		{
			if( value == null || value == System.DBNull.Value)
			{
				return "";
			}
			string valStr = value.ToString();
			try
			{
				// Parsing and formatting both use the current culture, so the result matches the
				// user's short date format.
				valStr = System.DateTime.Parse(valStr).ToShortDateString();
				return  valStr;
			}
			catch(Exception)
			{
				//the conversion to a datetime could not take place, so the 
				//date in question is invalid.
				return "";
			}

		}

		public static string SqlString(object value)
		{
			if(value == System.DBNull.Value || value == null)
			{
				return "null";
			}
			// Only trailing spaces are removed, and whitespace-only input becomes null rather than
			// ''.
			string val = value.ToString().TrimEnd();
			if(val == string.Empty)
			{
				return "null";
			}
			// Doubling apostrophes keeps the text inside one quoted literal. O'Neil becomes
			// 'O''Neil'.
			return "'" + val.Replace("'", "''") + "'";
		}

		public static string SqlStringList(string value, string delimiter)
		{
			if(delimiter == string.Empty)
				delimiter = ",";
			value = SqlString(value);
			// Wraps each delimiter in quotes, so "a,b" becomes 'a','b'. SqlString runs first, so
			// embedded apostrophes are already doubled before splitting.
			value = value.Replace(delimiter, "'" + delimiter + "'");
			
			return value;
		}

		public static bool ToBoolean(object value)
		{
			if(value == System.DBNull.Value || value == null)
			{
				return false;
			}
			string val = value.ToString().ToLower();
			if(val == string.Empty)
			{
				return false;
			}
			// Only the first character counts, so "yes", "true", "on" and "1" are true, and so is
			// "one" or "tomorrow". "off" is taken as false.
			val = val == "off" ? "f" : val.Substring(0, 1);
			if(val == "1" || val == "t" || val == "o" || val == "y")
			{
				return true;
			}

			return false;
		}

		public static string SqlBoolean(object value)
		{
			if(value == System.DBNull.Value || value == null)
			{
				return "0";
			}
			string val = value.ToString().ToLower();
			if(val == string.Empty)
			{
				return "0";
			}
			val = val == "off" ? "f" : val.Substring(0, 1);
			if(val == "1" || val == "t" || val == "o" || val == "y")
			{
				return "1";
			}

			return "0";

		}

		public static string ToTrueFalse(object value)
		{
			if(value == System.DBNull.Value || value == null)
			{
				return "";
			}
			string val = value.ToString().ToLower();
			if(val == string.Empty)
			{
				return "";
			}
			val = val == "off" ? "f" : val.Substring(0, 1);
			if(val == "1" || val == "t" || val == "o" || val == "y")
			{
				return "true";
			}
			return "false";

		}

		public static void ExportGridToExcel(Infragistics.Win.UltraWinGrid.UltraGrid uwg, string fileName)
		{
			Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter exporter =  new Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter();
			exporter.BeginExport += new Infragistics.Win.UltraWinGrid.ExcelExport.BeginExportEventHandler(exporter_BeginExport);
			exporter.Export(uwg, fileName);
		}

		private static void exporter_BeginExport(object sender, Infragistics.Win.UltraWinGrid.ExcelExport.BeginExportEventArgs e)
		{
			// Only band-0 columns are set to white in the exported sheet. Child bands keep their
			// own colors.
			for ( int i = 0; i < e.Layout.Bands[0].Columns.Count ; i++ )
			{
				e.Layout.Bands[0].Columns[i].CellAppearance.BackColor = System.Drawing.Color.White;
			}
		}

		public static string TabFileName(string path, string fileName)
		{
			System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			saveFileDialog.InitialDirectory = path;
			saveFileDialog.FileName = fileName;
			saveFileDialog.Filter = "Tab files (*.tab)|*.tab|All files (*.*)|*.*";
			saveFileDialog.RestoreDirectory = true;
			// Cancel returns an empty string, which callers can test before writing.
			if( saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK )
			{
				return saveFileDialog.FileName;
			}
			return string.Empty;
		}

		public static string ExcelFileName(string path, string fileName, bool overWritePrompt)
		{
			System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			saveFileDialog.InitialDirectory = path;
			saveFileDialog.FileName = fileName;
			saveFileDialog.Filter = "Excel files (*.xls)|*.xls|All files (*.*)|*.*";
			saveFileDialog.RestoreDirectory = true;
			saveFileDialog.OverwritePrompt = overWritePrompt;
			if( saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK )
			{
				return saveFileDialog.FileName;
			}
			return string.Empty;
		}

		public static void OpenAssociatedFile(string fn)
		{
			System.Diagnostics.Process proc = new System.Diagnostics.Process();
			// No Exited event is needed, since the opened program runs on its own.
			proc.EnableRaisingEvents=false;
			try 
			{
				proc.StartInfo.FileName= fn;
				proc.Start();
			}
			catch(Exception ex) 
			{
				// Failure to start, for example a missing file or no program for the type, is
				// shown to the user rather than thrown.
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}

		public static void ExportGridToTab(Infragistics.Win.UltraWinGrid.UltraGrid uwg, string fn)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder("");
			// n comes from band 0, so an empty grid still gets its header row. Only band-0 rows
			// are written.
			int n = uwg.DisplayLayout.Bands[0].Columns.Count, r=0;
			
			//determine the length that the header row should be, and also insert a newline where appropriate
			for(int h=0; h<n; h++) 
			{ 
				// r ends as the index of the last visible column, so the line break follows it
				// rather than a trailing tab. With columns 0..4 and column 4 hidden, r is 3.
				if(!uwg.DisplayLayout.Bands[0].Columns[h].Hidden) 
				{
					r = h;
				}
			}

			//write the header row
			for(int h=0; h<=r; h++)  
			{ 
				if(!uwg.DisplayLayout.Bands[0].Columns[h].Hidden) 
				{
					sb.Append(uwg.DisplayLayout.Bands[0].Columns[h].Header.Caption);
					if(h==r) 
					{
						sb.Append("\r\n");
					}
					else 
					{
						sb.Append("\t");
					}
				}
			}
			
			//write each "cell"
			for(int i=0; i<uwg.Rows.Count; i++) 
			{
				// Columns past r are all hidden, so stopping at r skips nothing that would be
				// written.
				for(int j=0; j<=r; j++) 
				{
					if(!uwg.DisplayLayout.Bands[0].Columns[j].Hidden) 
					{
						sb.Append(uwg.Rows[i].Cells[j].Text.ToString());
						if(j==r) 
						{
							sb.Append("\r\n");
						}
						else 
						{
							sb.Append("\t");
						}
					}
				}
			}

			using (System.IO.StreamWriter w = new System.IO.StreamWriter(fn))
			{
				w.Write(sb.ToString());
				w.Flush();
				w.Close();
			}
		}
	}
}
