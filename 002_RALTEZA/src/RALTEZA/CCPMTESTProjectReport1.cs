using System;
using System.Data;

namespace RALTEZA
{
	/// <summary>
	/// The typed dataset that the report table adapters (CCPMTESTProjectReport1TableAdapters) fill.
	/// vwProject has the same columns as CCPMTESTDataSet2's vwProject.
	/// </summary>
	public class CCPMTESTProjectReport1 : DataSet
	{
		public CCPMTESTProjectReport1()
		{
			DataSetName = "CCPMTESTProjectReport1";
			Tables.Add(new vwProjectDataTable());
			Tables.Add(new vwProjectAuthorizationsDataTable());
		}

		public class vwProjectDataTable : CCPMTESTDataSet2.vwProjectDataTable
		{
		}

		public class vwProjectAuthorizationsDataTable : DataTable
		{
			public vwProjectAuthorizationsDataTable() : base("vwProjectAuthorizations")
			{
				Columns.Add("ProjectId", typeof(int));
				Columns.Add("AuthorizationId", typeof(int));
				Columns.Add("AuthorizedBy", typeof(string));
				Columns.Add("AuthorizationDate", typeof(DateTime));
				Columns.Add("Amount", typeof(decimal));
				Columns.Add("Notes", typeof(string));
			}
		}
	}
}
