/*
 * Static data-access helpers for links between projects. Each call passes the connection string
 * from GlobalSettings to SqlHelper and either runs a stored procedure by name with positional
 * arguments or runs inline SQL text. Reads return DataSets, writes return nothing, and no state is
 * kept between calls.
 */
using System;
using System.Data;
using Microsoft.ApplicationBlocks.Data;
using System.Data.SqlClient;

namespace RALTEZA.Data
{

	/// <summary>
	/// RelatedProjectData class contains all data helper methods. 
	/// </summary>
	public class RelatedProjectData
	{
		/// <summary>
		/// Read again on every access, so each call uses the current GlobalSettings value.
		/// </summary>
		private static string connectionString
		{
			get { return GlobalSettings.ConnectionString; }
		}

		public static DataSet RelatedProjectList(int projectId)
		{
			return SqlHelper.ExecuteDataset(connectionString, "RelatedProjectList", projectId);

		}

		public static void RelatedProjectInsert(int projectId, int relatedProjectId, string notes, int type)
		{
			// The values are matched to the procedure's parameters by position, so their order
			// must follow the procedure's parameter order.
			SqlHelper.ExecuteNonQuery(connectionString, "RelatedProjectInsert",
				projectId,
				relatedProjectId,
				notes,
				type
				);


		}


		public static void RelatedProjectUpdate(int recordId, int RelatedProjectId, string description, int type)
		{
			SqlHelper.ExecuteNonQuery(connectionString, "RelatedProjectUpdate",
				recordId,
				RelatedProjectId,
				description,
				type
				);

		}


		public static DataSet RelatedProjectById(int recordId)
		{
			return SqlHelper.ExecuteDataset(connectionString, "RelatedProjectById", recordId);

		}


		public static void RelatedProjectDelete(int recordId)
		{
			SqlHelper.ExecuteNonQuery(connectionString, "RelatedProjectDelete", recordId);
		}

		/// <summary>
		/// Deletes by the pair of project ids instead of by record id.
		/// </summary>
		public static void RelatedProjectDelete_new(int projectId, int relprojectId)
		{
			SqlHelper.ExecuteNonQuery(connectionString, "RelatedProjectDelete_new", projectId, relprojectId);

		}

		public static DataSet GetRelTypeSelectionList()
		{
			// Only relation types flagged active are listed.
			string strSQL = "SELECT RelTypeId, RelType FROM RelType where IsActive = 1";
			DataSet ds = null;
			try
			{
				ds = SqlHelper.ExecuteDataset(connectionString, CommandType.Text, strSQL);
			}
			catch (Exception ex)
			{
				throw (ex);
			}
			return ds;
		}


		public static DataSet GetRelatedProject(int projectId)
		{
			// Filters on RelatedProjectId, so it finds links where the given project is the
			// related side. The LEFT JOIN keeps links with no matching type, leaving RelType null.
			string strSQL = "SELECT RecordId, RelatedProjectId, ProjectId, Notes, RelatedProject.RelTypeId, RelType.RelType"+
							" FROM RelatedProject LEFT JOIN RelType ON RelatedProject.RelTypeId = RelType.RelTypeId"+
							" where RelatedProject.RelatedProjectId = " + projectId;
			DataSet ds = null;
			try
			{
				ds = SqlHelper.ExecuteDataset(connectionString, CommandType.Text, strSQL);
			}
			catch (Exception ex)
			{
				throw (ex);
			}
			return ds;
		}

		public static DataSet GetProject(int projectId, int RelatedProjectId)
		{
			// Returns the related project's row together with the link row joining it to
			// projectId.
			string strSQL = "SELECT p.*, rp.* FROM Project p LEFT OUTER JOIN RelatedProject rp" +
							" ON p.ProjectId = rp.RelatedProjectId WHERE (rp.ProjectId = " + projectId +
							" and rp.RelatedProjectId = " + RelatedProjectId + ")";
			DataSet ds = null;
			try
			{
				ds = SqlHelper.ExecuteDataset(connectionString, CommandType.Text, strSQL);
			}
			catch (Exception ex)
			{
				throw (ex);
			}
			return ds;
		}
	}
}
