/*
 * Lists the operating modes, with UNK first so it is the default value.
 */
namespace VELRIREN
{
	public enum OpModeType
	{
		UNK,
		KMR,
		C32
	}
}
