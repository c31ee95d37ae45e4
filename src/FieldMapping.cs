namespace ZalreDor.ID3
{
	/// <summary>
	/// Binds a field ID to the managed type of the field's contents.
	/// </summary>
	internal class FieldMapping
	{
		private FieldID fieldID;
		private FieldType fieldType;

		public FieldMapping(FieldID fieldID, FieldType fieldType)
		{
			this.fieldID = fieldID;
			this.fieldType = fieldType;
		}

		public FieldType FieldType
		{
			get
			{
				return this.fieldType;
			}
		}
	}
}
