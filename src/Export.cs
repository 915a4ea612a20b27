/*
 * Models the delivery truck, which loads products one at a time into slots; each slot holds copies
 * of one product id up to CapacityPerSlot. CurrentCapacity counts loaded items and InCarValue sums
 * their sell values. TrockCheak is meant to be asked before loading. Sell sends the truck off, and
 * Arrivel, fired after the travel time, pays InCarValue into MoneyManager and resets the load.
 * EmptyTheTruck instead returns every loaded product to Repository.
 */
using UnityEngine;
using System.Collections.Generic;

public class Export : MonoBehaviour
{
	private int Capacity;
	///number of slots
	private int SlotsNumber;
	/// cells in every slot
	private int CapacityPerSlot;
	private int CurrentCapacity;
	public static Export Instance;
	private List<List<int>> Slots;
	private int InCarValue;
	private bool InTravel;
	private float TimeToArrivel;
	public AudioClip Clip_Full;
	public AudioClip Clip_Register;
	public AudioClip Clip_out;
	public AudioClip Clip_CarCame;
	public AudioClip Clip_CarGo;

	private void Awake(){
		Instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		int id = int.Parse(DataBase.GetSecureString(DataBase.Keys.ActiveCar,MainMenu.FinalAppleId));
		UpgradeManager.CarDetail car = UpgradeManager.Car_GetCar(id);
		// Car tables are indexed by level minus one, so levels start at 1.
		Capacity = car.Capacity[car.level-1];

		SlotsNumber = car.SlotsNumber[car.level-1];

		TimeToArrivel = car.Speeds[car.SpeedLevel-1];
		// Capacity is split evenly, rounding up: capacity 10 over 3 slots gives 4 per slot.
		CapacityPerSlot = (int)(Mathf.Ceil((float)Capacity/SlotsNumber));

		Slots = new List<List<int>>();

		InCarValue = 0;
	}

	public void RegisterOutOneProduct(int Slotindex){
			if(!audio.isPlaying){
				AudioManager.Instance.PlayEffect(Clip_out,audio,1,true);
			}
			// Products leave from the front of the slot. Removing an emptied slot shifts the index
			// of every later slot down by one.
			InCarValue -=ProductManager.Instance.GetProductSellValue(Slots[Slotindex][0]);
			Slots[Slotindex].RemoveAt(0);
			if(Slots[Slotindex].Count == 0){
				Slots.RemoveAt(Slotindex);
			}
		CurrentCapacity--;
	}

	/// <summary>
	/// TrockCheaks if have capacity or x slot availabale.
	/// </summary>
	/// <returns><c>true</c>, if the items can be transported, <c>false</c> otherwise.</returns>
	/// <param name="productId">Product identifier.</param>
	public bool TrockCheak(int productId,float offset = 1){
		if(CurrentCapacity + offset > Capacity){
			return false;
		}
		int row;
		if(HaveProduct(productId,out row,(int)offset)){
			
		}
		else{
			// If no partly filled slot of this product can take the offset, enough new slots are
			// needed: offset 5 with 4 per slot needs 2 more.
			if(Slots.Count + Mathf.Ceil(offset / CapacityPerSlot) > SlotsNumber){
				return false;
			}
		}
		if(InTravel){
			return false;
		}
		return true;
	}

	/// <summary>
	/// if have place add
	/// </summary>
	/// <param name="productId">Product identifier.</param>
	public void RegisterOneProduct(int productId){
		int row;
		if(HaveProduct(productId,out row,1)){
			Slots[row].Add(productId);
		}
		else{
			List<int> temp = new List<int>();
			temp.Add(productId);
			Slots.Add(temp);
		}
		InCarValue += ProductManager.Instance.GetProductSellValue(productId);
		CurrentCapacity++;
	}

	public void RegisterAllProduct(int productid,int count){
		for (int i = 0; i < count; i++) {
			RegisterOneProduct(productid);
		}
	}

	/// <summary>
	/// Returns the live list, not a copy, so changes made by callers change the load.
	/// </summary>
	public List<List<int>> GetProductsList(){
		return Slots;
	}

	public int GetCapacityPerSlot(){
		return CapacityPerSlot;
	}

	/// <summary>
	/// if we have the product and it is not full
	/// </summary>
	/// <returns><c>true</c>, if product aws haved, <c>false</c> otherwise.</returns>
	/// <param name="productID">Product I.</param>
	private bool HaveProduct (int productID,out int row,int count = 1){
		row = -1;
		for (int i = 0; i < Slots.Count; ++i) {
			// The first slot that already holds this product and can take count more is chosen; a
			// full slot of the same product is passed over.
			if(Slots[i].Contains(productID) && Slots[i].Count + count <= CapacityPerSlot){
				row = i;
				break;
			}
		}
		if(row == -1){
			return false;
		}
		return true;
	}
	/// <summary>
	/// to zero
	/// </summary>
	private void TrockEmpty(){
		CurrentCapacity = 0;
	}
	public void EmptyTheTruck(){
		for (int col = 0; col < Slots.Count; ++col) {
			for (int row = 0; row < Slots[col].Count; ++row) {
				Repository.Instance.RegisterProduct(Slots[col][row],true);
			}
		}
		Slots.Clear();
		// While travelling, Slots was already cleared by Sell and InCarValue is still owed at
		// arrival, so it is kept.
		if(!InTravel){
			InCarValue = 0;
		}
		TrockEmpty();
	}

	public bool Sell (){
		if(CurrentCapacity > 0){
			InTravel = true;
			MyTime.IInvoke(()=>{
				Arrivel();
			},TimeToArrivel);
			MyTime.IInvoke(()=>{
				ArrivelSound();
			},TimeToArrivel - 3);
			// Slots are emptied on departure, but CurrentCapacity and InCarValue stay until
			// Arrivel, and InTravel blocks loading meanwhile.
			Slots.Clear();
			AudioManager.Instance.PlayEffect(Clip_CarGo,audio,1,false);
			return true;
		}
		return false;
	}

	public void Arrivel (){
		InTravel = false;
		MoneyManager.Instance.Increase(InCarValue);
		InCarValue = 0;
		TrockEmpty();
		Hud_Manager.Instance.TrockReturn();
	}
	public void ArrivelSound(){
		AudioManager.Instance.PlayEffect(Clip_CarCame,audio,1,false);
	}

	public int GetInTrockMoney(){
		return InCarValue;
	}

	public float GetTravelTime(){
		return TimeToArrivel;
	}

	public int GetCurrentOccupiedSlots(){
		return Slots.Count;
	}

	public int GetSlotsNumber(){
		return SlotsNumber;
	}

	public void truckisfull(){
		AudioManager.Instance.PlayEffect(Clip_Full,audio,1,true);
	}

	public void ClickToregister(){
		AudioManager.Instance.PlayEffect(Clip_Register,audio,1,true);
	}
}
