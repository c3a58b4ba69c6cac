/// <summary>
/// Declares two named values, each pairing a store name with a platform variant.
/// </summary>
public enum AppType
{
	GooglePlay_iOsFree,
	Amazon_iOsFull
}
