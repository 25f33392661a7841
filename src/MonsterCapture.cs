/// <summary>
/// On click, passes the engkanto set by SetMonsterBase to the battle's capture, when one is set.
/// </summary>
public class MonsterCapture : UnityEngine.MonoBehaviour
{
	public MonsterBase monBase;
	
	public void SetMonsterBase(MonsterBase mb)
	{
		monBase = mb;	
	}
	
	public void OnClick()
	{
		if (monBase != null)
		{
			Combat.Manager.PlayMonsterCapture(monBase);
		}
	}
}
