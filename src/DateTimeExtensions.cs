/*
 * Returns the calendar months from d2 to d1 and ignores the day, so Jan 2021 against Nov 2020
 * gives (1-11)+12 = 2.
 */
using System;

public static class DateTimeExtensions
{
	public static int MonthsBetween(this DateTime d1, DateTime d2)
	{
		return (d1.Month - d2.Month) + 12 * (d1.Year - d2.Year);
	}
}
