/// <summary>
/// Process-wide byte offsets; every Set method writes all nine fields, so the last call fully
/// determines them.
/// </summary>
internal sealed class ByteOffsetTable {
    public ByteOffsetTable() {
    }

    internal static byte ByteOffset01 = 10;
    internal static byte ByteOffset02 = 11;
    internal static byte ByteOffset03 = 12;
    internal static byte ByteOffset04 = 16;
    internal static byte ByteOffset05 = 20;
    internal static byte ByteOffset06 = 24;
    internal static byte ByteOffset07 = 28;
    internal static byte ByteOffset08 = 32;
    internal static byte ByteOffset09 = 36;

    /// <summary>
    /// Restores the field initializer values.
    /// </summary>
    internal static void SetDefaultOffsets() {
        global::ByteOffsetTable.ByteOffset01 = 10;
        global::ByteOffsetTable.ByteOffset02 = 11;
        global::ByteOffsetTable.ByteOffset03 = 12;
        global::ByteOffsetTable.ByteOffset04 = 16;
        global::ByteOffsetTable.ByteOffset05 = 20;
        global::ByteOffsetTable.ByteOffset06 = 24;
        global::ByteOffsetTable.ByteOffset07 = 28;
        global::ByteOffsetTable.ByteOffset08 = 32;
        global::ByteOffsetTable.ByteOffset09 = 36;
    }

    /// <summary>
    /// Variant A differs from B only in ByteOffset01, ByteOffset02 and ByteOffset09 (34, 35, 36); B
    /// sets them 4 higher (38, 39, 40).
    /// </summary>
    internal static void SetVariantOffsetsA() {
        global::ByteOffsetTable.ByteOffset03 = 4;
        global::ByteOffsetTable.ByteOffset04 = 8;
        global::ByteOffsetTable.ByteOffset05 = 12;
        global::ByteOffsetTable.ByteOffset06 = 16;
        global::ByteOffsetTable.ByteOffset07 = 20;
        global::ByteOffsetTable.ByteOffset08 = 24;
        global::ByteOffsetTable.ByteOffset01 = 34;
        global::ByteOffsetTable.ByteOffset02 = 35;
        global::ByteOffsetTable.ByteOffset09 = 36;
    }

    internal static void SetVariantOffsetsB() {
        global::ByteOffsetTable.ByteOffset03 = 4;
        global::ByteOffsetTable.ByteOffset04 = 8;
        global::ByteOffsetTable.ByteOffset05 = 12;
        global::ByteOffsetTable.ByteOffset06 = 16;
        global::ByteOffsetTable.ByteOffset07 = 20;
        global::ByteOffsetTable.ByteOffset08 = 24;
        global::ByteOffsetTable.ByteOffset01 = 38;
        global::ByteOffsetTable.ByteOffset02 = 39;
        global::ByteOffsetTable.ByteOffset09 = 40;
    }
}
