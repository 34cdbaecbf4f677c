/*
 * Holds an offset that can differ for player-like objects. Conversions from and to short use the
 * base value, and Resolve picks by the runtime type.
 */
using ZalsaTia.GameObjects;

internal struct PlayerAwareOffset {
    internal short baseOffset;
    internal short playerOffset;

    private PlayerAwareOffset(short memoryAddress) {
        baseOffset = memoryAddress;
        playerOffset = memoryAddress;
    }

    public static implicit operator PlayerAwareOffset(short memoryAddress) {
        return new PlayerAwareOffset(memoryAddress);
    }

    public static implicit operator short(PlayerAwareOffset memoryAddress) {
        return memoryAddress.baseOffset;
    }

    /// <summary>
    /// Player and PlayerStaff get playerOffset and every other object gets baseOffset. The two are
    /// equal unless playerOffset is assigned directly.
    /// </summary>
    internal short Resolve(BaseObject instanceType) {
        if (instanceType is Player || instanceType is PlayerStaff) return playerOffset;
        return baseOffset;
    }
}
