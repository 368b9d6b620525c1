namespace DorreVik.WinForms.ThumbnailXpress1
{
	/// <summary>
	/// The state of a thumbnail item, used to choose its visual indicator.
	/// </summary>
	public enum ThumbnailStatus
	{
		/// <summary>The file has not been examined yet.</summary>
		NotValidated = 0,
		/// <summary>The thumbnail was made from the file.</summary>
		Loaded = 1,
		/// <summary>The file is not an image that can be read.</summary>
		Invalid = 2,
		/// <summary>The file could not be opened or read.</summary>
		UnableToRead = 3
	}

	/// <summary>
	/// The kind of file or directory a thumbnail item shows.
	/// </summary>
	public enum ThumbnailType
	{
		/// <summary>Not known until the item is validated.</summary>
		Unknown = 0,
		/// <summary>An image file.</summary>
		Image = 1,
		/// <summary>A file that is no image (the item is in error).</summary>
		Invalid = 2,
		/// <summary>The parent of the listed directory.</summary>
		ParentDirectory = 3,
		/// <summary>A subdirectory of the listed directory.</summary>
		SubDirectory = 4
	}

	/// <summary>
	/// What a directory filter tests.
	/// </summary>
	public enum FilterType
	{
		/// <summary>The file name against FilenamePattern (wildcards * and ?, several patterns separated by ';').</summary>
		FilenamePattern = 0,
		/// <summary>The last write date against FileDate.</summary>
		FileDate = 1,
		/// <summary>The file size in bytes against FileSize.</summary>
		FileSize = 2
	}

	/// <summary>
	/// How a directory filter compares the file with its value.
	/// </summary>
	public enum FilterComparison
	{
		/// <summary>
		/// Each member has an explicit number, so renumbering changes the value of anything cast to
		/// or from int.
		/// </summary>
		LessThan = 0,
		LessThanOrEqual = 1,
		Equal = 2,
		GreaterThanOrEqual = 3,
		GreaterThan = 4,
		NotEqual = 5
	}

	/// <summary>
	/// The ImagXpress editions ThumbnailXpress reads images with.
	/// </summary>
	public enum IXLicenseEdition
	{
		/// <summary>
		/// Numbering starts at 1, so default(IXLicenseEdition), which is 0, matches no named
		/// edition.
		/// </summary>
		Standard = 1,
		View = 2,
		Professional = 3,
		Photo = 4
	}

	/// <summary>
	/// What the control does when the license used in design mode has timed out.
	/// </summary>
	public enum EvaluationMode
	{
		/// <summary>
		/// TrialDialog is 0, so it is the value of an unset EvaluationMode field.
		/// </summary>
		TrialDialog = 0,
		Timeout = 1
	}
}
