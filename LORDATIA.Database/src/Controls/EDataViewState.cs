/*
 * Lists the stages a data view moves through, backed by int values from zero.
 */
namespace LORDATIA.Database.Controls
{
	public enum EDataViewState: int
	{
		Error,
		NoConnection,
		ConnectionSelected,
		DatabaseSelected,
		TableSelected,
		TableGenerated
	}
}
