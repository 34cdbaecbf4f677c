/*
 * A TypedValue that only wraps another TypedValue. It has no raw value of its own, so GetRawValue
 * and SetRawValue throw.
 */
using System;

sealed class NestedValue : TypedValue {
  private TypedValue inner;

  public NestedValue() {
  }

  public TypedValue GetInner() {
    return inner;
  }

  public void SetInner(TypedValue value) {
    inner = value;
  }

  public override object GetRawValue() {
    throw new InvalidOperationException();
  }

  public override void SetRawValue(object value) {
    throw new InvalidOperationException();
  }

  public override ValueKind GetKind() {
    return ValueKind.Nested;
  }

  public override bool IsAssignable() {
    return true;
  }

  public override TypedValue Merge(TypedValue other) {
    // The value type is copied before the kind check, so a merge from a non-nested kind has
    // already changed it when the exception is thrown.
    SetValueType(other.GetValueType());
    ValueKind kind = other.GetKind();
    if (kind == ValueKind.Nested) {
      SetInner(((NestedValue)(object)other).GetInner());
    } else {
      throw new ArgumentOutOfRangeException();
    }
    return this;
  }

  public override TypedValue Clone() {
    NestedValue copy = new NestedValue();
    // The copy shares the same inner instance instead of cloning it.
    copy.SetInner(GetInner());
    copy.SetValueType(GetValueType());
    return copy;
  }
}
