/*
 * Makes a scene object a damageable resource source whose stats come from balance data looked up
 * by the object's name. Start calls UpdateValues, which loads HP, drop cycle and damage type.
 * GetDamage scales each hit by type, drops items through a lazily created DB_Core each time
 * accumulated damage reaches DropPeriod, sinks rocks as they lose health and destroys the object
 * at zero health. Sources with zero HP can't be hit, and their DB_Core is initialised at once.
 */
using UnityEngine;
using GameItems;
using System;
using GALMEZA.Patterns;
using Kursach;

	[ExecuteInEditMode]
	public class EnvironmentItemSource : EnvironmentObject {

		/// <summary>
		///Цикл выпадения ресурсов: после каждых DropPeriod DMG объект выпадает DropPerObj ресурсов.
		/// </summary>
		public const int ReduceCoof = 2;
		public int SourceId;
		public string SourceName;
		public int DropPeriod = 20;
		public int DropsPerObj = 5;
		public int summaryDMG;
		private float highDelta;

		[SerializeField]
		private DB_Core _core;

		private Vector3 startPosition = Vector3.zero;
		private float maxHigh = 0.5f;
		
		/// <summary>
		/// Параметры: ID, Название, ХП, цикл дропа (сколько нанесеннх ХП объекту), сколько дропов за сыкл дропа, Тип урона
		/// </summary>
		public EnvironmentItemSource(int SourceId, string SourceName, int HP, int DropPeriod, int DropsPerObj, DamageType objectType)
		{
			this.SourceId = SourceId;
			this.SourceName = SourceName;
			maxHealth = HP;
			health = HP;
			this.DropPeriod = DropPeriod;
			this.DropsPerObj = DropsPerObj;
			this.objectType = objectType;
			isHitAble = HP == 0 ? false : true;

		}


		public EnvironmentItemSource()
		{
			SourceId = 0;
			SourceName = string.Empty;
			maxHealth = 0;
			health = 0;
			DropPeriod = 0;
			DropsPerObj = 0;
		}

		void SetValues(int SourceId, string SourceName, int HP, int DropPeriod, int DropsPerObj)
		{
			this.SourceId = SourceId;
			this.SourceName = SourceName;
			maxHealth = HP;
			health = HP;
			this.DropPeriod = DropPeriod;
			this.DropsPerObj = DropsPerObj;
			isHitAble = HP == 0 ? false : true;
			if(!isHitAble)
				core.Init(true);

		}
		void SetValues(BalanceManager.Resource source)
		{
			SourceId = source.Id;
			SourceName = source.Name;
			maxHealth = source.HP;
			health = source.HP;
			DropPeriod = source.DropPeriod;
			DropsPerObj = source.DropsPerObj;
			objectType = Base.StringToEnum<DamageType>(source.Type);
			isHitAble = health == 0 ? false : true;

			if(!isHitAble)
				core.Init(true);

		}

		void SetValues(EnvironmentItemSource source)
		{
			SourceId = source.SourceId;
			SourceName = source.SourceName;
			maxHealth = source.maxHealth;
			health = source.maxHealth;
			DropPeriod = source.DropPeriod;
			DropsPerObj = source.DropsPerObj;

			objectType = source.objectType;
			
			isHitAble = health == 0 ? false : true;
			if(!isHitAble)
				core.Init (true);

		}

		public int ReduceDamage(int damage, DamageType damageType)
		{

			// Mismatched damage is integer-divided by ReduceCoof, so 5 becomes 2 and 1 becomes 0.
			return (damageType == objectType ? damage : damage / ReduceCoof);
		}

		public override void GetDamage(int damage, DamageType damageType, Transform sender, Vector3 hitPoint)
		{
			if(!isHitAble)
				return;
			
			damage = ReduceDamage(damage, damageType);
			
			health = health - damage;
			
			summaryDMG += damage;
			// A hit gives at most one drop. With DropPeriod 20 and summaryDMG 15, a 30-damage hit
			// makes 45, gives one drop and carries 25 over, so the next hit drops again.
			if (summaryDMG >= DropPeriod)
			{
				// Reading core creates and fills _core, so Init runs only on first creation. A
				// serialized _core skips it.
				if (_core == null) {
					core.Init (DropPeriod == maxHealth ? false : true);
				}
				
				core.GetDrop(hitPoint);
				
				summaryDMG -= DropPeriod;
				
			}
			
			
			AddEfector();
			
			// A source with maxHealth 0 is never destroyed here, even when health falls below
			// zero.
			if (this.maxHealth != 0)
			{
				if (health <= 0)
				{
					Destroy();
				}
			}
		}


		public override void GetDamage(int damage, DamageType damageType, Transform sender)
		{
			GetDamage (damage, damageType, sender, transform.position);
		}

		void AddEfector()
		{
		 
			switch (objectType){
				case DamageType.Rock:{
						// The first Rock hit records the resting position. Later hits offset the
						// object from it along its up axis by maxHigh minus
						// maxHigh*GetHpPersents().
						if (startPosition == Vector3.zero){
							startPosition = this.transform.position;
						}
						highDelta = maxHigh * GetHpPersents();
						  this.transform.position = startPosition  - this.transform.up * ( maxHigh - highDelta);
						  break;
					}
				case DamageType.Tree:
					{
						break;
						
					}
				
				case DamageType.Null:
					{
						break;
						//не определен
					}
				
				case DamageType.Animal:
					{
						break;
						
					}
				
			}
				
		}

		public DB_Core core
		{
			get{
				if(_core != null)
				{
					return _core;
				}
				else
					_core = GetComponent<DB_Core>() ?? gameObject.AddComponent<DB_Core>();
				_core.items = BalanceManager.Drops.getItems (BalanceManager.GetItemRes (SourceName).files.ToArray ());
				return _core;
			}
		}

		public virtual void Start()
		{
			UpdateValues();
		}

		public void UpdateValues()
		{
			// Strips instance suffixes so the name can serve as the balance lookup key: "Tree (3)"
			// becomes "Tree" and "Rock(Clone)" becomes "Rock".
			var baseName = name.Split(' ')[0];
			baseName = baseName.Split('(')[0];
			SourceName = baseName;
			SetValues(BalanceManager.GetItemRes(SourceName));
			
			isHitAble = health == 0 ? false : true;
			if(!isHitAble)
				core.Init(true);
		}
		

		public static implicit operator EnvironmentItemSource(BalanceManager.Resource res)
		{
			return new EnvironmentItemSource(res.Id, res.Name, res.HP, res.DropPeriod, res.DropsPerObj,
			                                 Base.StringToEnum<DamageType>(res.Type));
		}

	}
