using System;

namespace Genghis
{
	/// <summary>
	/// Use this class to access event information for the PathCustomizer
	/// class.
	/// </summary>
	public class PathResolverEventArgs : EventArgs
	{
		/// <summary>
		/// CurrentIndex is zero based and counts up toward Total. For example, the third of five
		/// paths has CurrentIndex 2 and Total 5.
		/// </summary>
		private readonly int currentIndex;
		private readonly int total;
		private readonly string path;
		/// <summary>
		/// ResolvedPath holds the fully qualified form of Path. ResolutionType records which kind
		/// of path was resolved.
		/// </summary>
		private readonly string resolvedPath;
		private readonly PathResolveTypeEnum pathResolveTypeEnum;

		/// <summary>
		/// A default constructor that takes the index of the current path
		/// the total number of paths to resolve, the current path, the 
		/// resolved path, and the type of path that was resolved.
		/// </summary>
		/// <param name="currentIndex">The zero based index of the current item to be processed.</param>
		/// <param name="total">The total number of paths to process.</param>
		/// <param name="path">The path to be resolved.</param>
		/// <param name="resolvedPath">The fully qualified path.</param>
		/// <param name="pathResolveTypeEnum">The type of path that was resolved.</param>
		public PathResolverEventArgs(int currentIndex, int total, string path,
			string resolvedPath, PathResolveTypeEnum pathResolveTypeEnum)
		{
			// All values are set once here and are read-only, so a handler cannot change what
			// later handlers see.
			this.currentIndex		= currentIndex;
			this.total				= total;
			this.path				= path;
			this.resolvedPath		= resolvedPath;
			this.pathResolveTypeEnum= pathResolveTypeEnum;
		}

		public int CurrentIndex
		{
			get
			{
				return this.currentIndex;
			}
		}

		public int Total
		{
			get
			{
				return this.total;
			}
		}

		public string Path
		{
			get
			{
				return this.path;
			}
		}

		public string ResolvedPath
		{
			get
			{
				return this.resolvedPath;
			}
		}

		public PathResolveTypeEnum ResolutionType
		{
			get
			{
				return this.pathResolveTypeEnum;
			}
		}

	}
}
