/*
 * Copies a single item's sheet row into fields that the getters expose read-only, finding the row
 * by name through Item.Manager.ItemInfo. Initialize must run before the getters return anything
 * but defaults.
 */
using UnityEngine;

public class ItemValues : MonoBehaviour {

	private string itemName;
	private int itemID;
	private TargetType targetType;
	private SkillType skillType;
	private ItemType itemType;
	private int hpVal, spVal, strVal, agiVal;

	public virtual void Initialize (string name){
		
		int index = Item.Manager.ItemInfo(name);
		// A negative index means no match, and every field then keeps its default, which is zero
		// for the stats.
		if(index > -1) {
			ItemSheet item = Item.Manager.itemSheet[index];
			this.itemName = item.itemName;
			this.itemID = item.itemID;
			this.targetType = item.targetType;
			this.skillType = item.skillType;
			this.itemType = item.itemType;
			this.hpVal = item.hpVal;
			this.spVal = item.spVal;
			this.strVal = item.strVal;
			this.agiVal = item.agiVal;
		}
		
	}

	public TargetType TargetType {
		get { return targetType; }
	}

	public SkillType SkillType {
		get { return skillType; }
	}

	public ItemType ItemType {
		get { return itemType; }
	}

	public int HP {
		get { return hpVal;}
	}

	public int SP {
		get { return spVal;}
	}

	public int STR {
		get { return strVal;}
	}

	public int AGI{
		get {return agiVal;}
	}

}
