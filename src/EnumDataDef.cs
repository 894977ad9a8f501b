/*
 * Enums for the audio and tip types, each with one value.
 */
namespace EnumDataDef
{
    public enum AudioType { Sound }

    public enum TipType { Confirm }
}
