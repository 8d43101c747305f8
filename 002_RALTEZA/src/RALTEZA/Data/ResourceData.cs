/*
 * Each static method runs one stored procedure through SqlHelper, handing it the argument values
 * in order and taking the connection string from GlobalSettings on every call. The image methods
 * store and fetch binary image data, captions and names per project; the link methods do the same
 * for file paths and descriptions. Calls share no state besides the connection string.
 */
using System.Data;
using System.Data.SqlClient;

using Microsoft.ApplicationBlocks.Data;

namespace RALTEZA.Data
{
    public class ResourceData
    {
        /// <summary>
        /// Read anew on each call, so a changed GlobalSettings.ConnectionString takes effect at the
        /// next query.
        /// </summary>
        private static string connectionString
        {
            get
            {
                return GlobalSettings.ConnectionString;
            }
        }

        static ResourceData()
        {
        }

        /// <summary>
        /// SqlHelper matches the values by position to the procedure's parameters, so their order
        /// here must follow the procedure's; the int row count it reports is widened to long.
        /// </summary>
        public static long ImageInsert(int projectId, string name, ref byte[] imageBuffer)
        {
            return SqlHelper.ExecuteNonQuery(connectionString, "ImageInsert", projectId, name, imageBuffer);
        }

        public static DataSet ImageList(int projectId)
        {
            return SqlHelper.ExecuteDataset(connectionString, "ImageList", projectId);
        }

        public static DataSet ImageById(int imageId)
        {
            return SqlHelper.ExecuteDataset(connectionString, "ImageById", imageId);
        }

        /// <summary>
        /// Caption and credit are both written in one call.
        /// </summary>
        public static void ImageCaptionUpdate(int imageId, string caption, string ImageCredit)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ImageCaptionUpdate", imageId, caption, ImageCredit);
        }

        /// <summary>
        /// The ref is not needed for an array; the buffer is passed as is.
        /// </summary>
        public static void ImageRplace(int imageId, ref byte[] image)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ImageReplace", imageId, image);
        }

        public static void ImageDelte(int imageId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ImageDelete", imageId);
        }

        public static DataSet LinkList(int projectId)
        {
            return SqlHelper.ExecuteDataset(connectionString, "LinkList", projectId);
        }

        public static void LinkInsert(int projectId, string filePath, string description)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "LinkInsert", projectId, filePath, description);
        }

        /// <summary>
        /// Calls the procedure named LinkDescriptionUpdate; only the description changes.
        /// </summary>
        public static void LinkUpdate(int linkId, string description)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "LinkDescriptionUpdate", linkId, description);
        }

        public static void LinkDelete(int linkId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "LinkDelete", linkId);
        }

        public static void ImageUpdateName(int imageId, string imageName)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ImageUpdateName", imageId, imageName);
        }
    }
}
