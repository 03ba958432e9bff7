/*
 * Declares two string-returning and two bool-returning members; implementers supply all behaviour.
 */
namespace Zaplati.NoiNap
{
	public interface INoiNapFunc
	{
		string FileSpravka();

		string FileProtokol();

		bool PopalniPrPismo();

		bool ZapisNaDisketa();
	}
}
