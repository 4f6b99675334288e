/*
 * Immutable record of one sanitization result: the input as given, the cleaned value, and a
 * message that VerifyDicomValue leaves empty when nothing changed.
 */
#region Using directives

#endregion

namespace JALRAVIO.MediaManager.AnonymizationOptions
{
	internal struct SanitizedDicomValue
	{
		private readonly string _value;
		private readonly string _origianlValue;
		private readonly string _description;

		public string OriginalValue { get { return _origianlValue; } }

		public string Value { get { return _value; } }

		public string Description { get { return _description; } }

		public SanitizedDicomValue( string originalValue, string sanitizedValue, string error )
		{
			_origianlValue = originalValue;
			_value = sanitizedValue;
			_description = error;
		}
	}
}
