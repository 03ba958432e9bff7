/*
 * Defines eight named cases with explicit values 0 through 7, keeping each number fixed.
 */
namespace Zaplati.NoiNap
{
	public enum D6VidPlastane
	{
		Аванс = 0,
		Начислени = 1,
		Изплатени = 2,
		Хонорари = 3,
		Неначислени = 4,
		Доп_плащане = 5,
		Преизчислен_ДОД = 6,
		ДОД = 7
	}
}
