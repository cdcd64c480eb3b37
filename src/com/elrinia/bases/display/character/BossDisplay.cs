/*
 * A monster display subclass that adds no behaviour of its own.
 */
namespace com.elrinia.bases.display.character
{
	public class BossDisplay : MonsterDisplay
	{
	}
}
