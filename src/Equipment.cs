using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Singleton that keeps the unlocked equipment, each with the engkanto that wears it and its slot
/// (-1 while unworn), saved as "itemID,captureID,slot|" records.
/// </summary>
public class Equipment : MonoBehaviour {

	private static Equipment manager;
	public List<EquipmentData> equipment = new List<EquipmentData>();

	public static Equipment Manager{
		get{
			if(manager == null){
				manager = FindObjectOfType(typeof(Equipment)) as Equipment;

				if(manager == null){
					manager = ((GameObject)Instantiate(Resources.Load("System/EquipmentManager", typeof(GameObject)))).GetComponent<Equipment>();
					manager.gameObject.name = "EquipmentManager";
				}
			}

			return manager;
		}
	}

	public void Awake(){
		DontDestroyOnLoad(gameObject);
		if(manager == null){
			manager = this;
		}
	}

	/// <summary>
	/// A piece already unlocked is only moved to the given engkanto and slot.
	/// </summary>
	public void AddEquipment(int itemID, int captureID, int slot){
		EquipmentData data = equipment.Find(e => e.itemID == itemID);
		if(data == null){
			data = new EquipmentData();
			data.itemID = itemID;
			equipment.Add(data);
		}
		data.captureID = captureID;
		data.slot = slot;
	}

	public void SaveEquipments(){
		string save = string.Empty;
		for(int i = 0; i < equipment.Count; i++){
			save += equipment[i].itemID + "," + equipment[i].captureID + "," + equipment[i].slot + "|";
		}
		SaveData.Manager.SaveEquipments(save);
	}
}
