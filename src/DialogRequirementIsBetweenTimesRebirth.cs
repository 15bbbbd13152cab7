/// <summary>
/// Passes when the current in-game hour and minute lie in the window Value gives as
/// "startHour,startMinute,endHour,endMinute", with both ends included. Missing fields count as 0,
/// and a field short.Parse can't read throws.
/// </summary>
public class DialogRequirementIsBetweenTimesRebirth : BaseDialogRequirement
{
	public override bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo)
	{
		ulong worldTime = GameManager.Instance.World.worldTime;
		var (num, num2, num3) = GameUtils.WorldTimeToElements(worldTime);
		int num4 = num2;
		int num5 = num3;
		string[] array = Value.Split(',');
		int num6 = 0;
		int num7 = 0;
		int num8 = 0;
		int num9 = 0;
		bool flag = false;
		for (int i = 0; i < array.Length; i++)
		{
			bool flag2 = i == 0;
			if (flag2)
			{
				num6 = (int)short.Parse(array[0]);
			}
			bool flag3 = i == 1;
			if (flag3)
			{
				num7 = (int)short.Parse(array[1]);
			}
			bool flag4 = i == 2;
			if (flag4)
			{
				num8 = (int)short.Parse(array[2]);
			}
			bool flag5 = i == 3;
			if (flag5)
			{
				num9 = (int)short.Parse(array[3]);
			}
		}
		// A start later than the end means the window wraps past midnight.
		if (num6 > num8)
		{
			flag = true;
		}
		else
		{
			if (num6 == num8)
			{
				if (num7 > num9)
				{
					flag = true;
				}
			}
		}
		bool flag6 = false;
		bool flag7 = !flag;
		if (flag7)
		{
			// Within one day, any hour strictly between the ends passes; on an end hour, the
			// minute must be on the inner side of it. For "8,30,17,0", 12:00 and 8:30 pass, while
			// 8:29 and 17:01 fail.
			bool flag8 = num6 < num4 && num4 < num8;
			if (flag8)
			{
				flag6 = true;
			}
			else
			{
				bool flag9 = num4 == num6 && num4 == num8;
				if (flag9)
				{
					bool flag10 = num5 >= num7 && num5 <= num9;
					if (flag10)
					{
						flag6 = true;
					}
				}
				else
				{
					bool flag11 = num4 == num6 && num5 >= num7;
					if (flag11)
					{
						flag6 = true;
					}
					else
					{
						bool flag12 = num4 == num8 && num5 <= num9;
						if (flag12)
						{
							flag6 = true;
						}
					}
				}
			}
		}
		else
		{
			// When the window wraps, any hour after the start or before the end passes. For
			// "22,0,6,30", 23:10 and 6:15 pass, while 12:00 and 6:45 fail.
			bool flag13 = num4 > num6 || num4 < num8;
			if (flag13)
			{
				flag6 = true;
			}
			else
			{
				bool flag14 = num4 == num6 && num4 == num8;
				if (flag14)
				{
					bool flag15 = num5 <= num9 || num5 >= num7;
					if (flag15)
					{
						flag6 = true;
					}
				}
				else
				{
					bool flag16 = num4 == num6 && num5 >= num7;
					if (flag16)
					{
						flag6 = true;
					}
					else
					{
						bool flag17 = num4 == num8 && num5 <= num9;
						if (flag17)
						{
							flag6 = true;
						}
					}
				}
			}
		}
		return flag6;
	}
}
