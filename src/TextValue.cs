/// <summary>
/// Represents a text value.
/// </summary>
internal sealed class TextValue : TypedValue
{
	private string textValue;

	public TextValue()
	{
	}

	public string GetTextValue()
	{
		return textValue;
	}

	public void SetTextValue(string value)
	{
		textValue = value;
	}

	public override object GetRawValue()
	{
		return GetTextValue();
	}

	public override void SetRawValue(object newObject)
	{
		// A non-string argument makes the cast throw InvalidCastException; null is stored as null.
		SetTextValue((string) newObject);
	}

	public override ValueKind GetKind()
	{
		return ValueKind.Text;
	}

	/// <inheritdoc />
	public override TypedValue Merge(TypedValue objectToMerge)
	{
		// The value type is copied first, so it is already changed when an unsupported kind throws
		// below.
		SetValueType(objectToMerge.GetValueType());
		switch (objectToMerge.GetKind())
		{
			case ValueKind.Text: SetTextValue(((TextValue) objectToMerge).GetTextValue()); break;
			// The wrapped object must be a string or null, or the cast throws.
			case ValueKind.Object: SetTextValue((string) ((ObjectValue) objectToMerge).GetObject()); break;
			default: throw new System.ArgumentOutOfRangeException();
		}
		return this;
	}

	/// <inheritdoc />
	public override TypedValue Clone()
	{
		// Strings are immutable, so sharing the same string with the copy is enough.
		TextValue copy = new TextValue();
		copy.SetTextValue(this.textValue);
		copy.SetValueType(this.GetValueType());
		return copy;
	}
}
