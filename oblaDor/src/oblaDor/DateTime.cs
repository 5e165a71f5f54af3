using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Convert = System.Convert;
using String = System.String;
namespace oblaDor
{
	public class DateTime
	{
		public struct GetPeriodValuesResult
		{
			public int Year;
			public int Month;
		}
		public class GetPeriodValueException : ApplicationException
		{
			public GetPeriodValueException(string Message) : base(Message)
			{
			}
		}

		public static string GetMonthName(int MonthNo)
		{
			string Name = "";
			switch (MonthNo)
			{
				case 1:
					{
						Name = "Januar";
						break;
					}
				case 2:
					{
						Name = "Februar";
						break;
					}
				case 3:
					{
						Name = "März";
						break;
					}
				case 4:
					{
						Name = "April";
						break;
					}
				case 5:
					{
						Name = "Mai";
						break;
					}
				case 6:
					{
						Name = "Juni";
						break;
					}
				case 7:
					{
						Name = "Juli";
						break;
					}
				case 8:
					{
						Name = "August";
						break;
					}
				case 9:
					{
						Name = "September";
						break;
					}
				case 10:
					{
						Name = "Oktober";
						break;
					}
				case 11:
					{
						Name = "November";
						break;
					}
				case 12:
					{
						Name = "Dezember";
						break;
					}
			}

			return Name;
		}

		public static int GetMonthNo(string Month)
		{
			string MonthValue = Month.ToUpper();
			int No = 0;

			switch (MonthValue)
			{
				case "JANUAR":
					{
						No = 1;
						break;
					}
				case "FEBRUAR":
					{
						No = 2;
						break;
					}
				case "MÄRZ":
					{
						No = 3;
						break;
					}
				case "APRIL":
					{
						No = 4;
						break;
					}
				case "MAI":
					{
						No = 5;
						break;
					}
				case "JUNI":
					{
						No = 6;
						break;
					}
				case "JULI":
					{
						No = 7;
						break;
					}
				case "AUGUST":
					{
						No = 8;
						break;
					}
				case "SEPTEMBER":
					{
						No = 9;
						break;
					}
				case "OKTOBER":
					{
						No = 10;
						break;
					}
				case "NOVEMBER":
					{
						No = 11;
						break;
					}
				case "DEZEMBER":
					{
						No = 12;
						break;
					}

				default:
					{
						throw new ArgumentException("Ungüliger Monat  " + Month);
					}
			}

			return No;
		}

		public static int GetDaysInMonth(int MonthNo)
		{
			int Days = 0;
			switch (MonthNo)
			{
				case 1:
					{
						Days = 31;
						break;
					}
				case 2:
					{
						Days = 29;
						break;
					}
				case 3:
					{
						Days = 31;
						break;
					}
				case 4:
					{
						Days = 30;
						break;
					}
				case 5:
					{
						Days = 31;
						break;
					}
				case 6:
					{
						Days = 30;
						break;
					}
				case 7:
					{
						Days = 31;
						break;
					}
				case 8:
					{
						Days = 31;
						break;
					}
				case 9:
					{
						Days = 30;
						break;
					}
				case 10:
					{
						Days = 31;
						break;
					}
				case 11:
					{
						Days = 30;
						break;
					}
				case 12:
					{
						Days = 31;
						break;
					}
			}

			return Days;
		}

		public static string[] MonthList()
		{
			var Monats = new string[13];
			int Index = default;

			Index = 0;
			do
			{
				Monats[Index] = GetMonthName(Index + 1);
				Index += 1;
			}
			while (Index <= 11);
			return Monats;
		}

		public static int CalendarWeek(System.DateTime CurrentDay)
		{
			var cal = new System.Globalization.GregorianCalendar();
			int CalendarWeekNo = cal.GetWeekOfYear(CurrentDay, System.Globalization.CalendarWeekRule.FirstFullWeek, System.DayOfWeek.Monday);
			bool Found = default;
			DateTime.GetCalendardWeekResult Result;
			System.DateTime DateFrom;
			System.DateTime DateTo;
			Found = false;
			Result = GetFirstCalendardWeek(CurrentDay.Year);
			DateFrom = Result.DateFrom;
			DateTo = Result.DateTo;
			if (System.DateTime.Compare(CurrentDay, DateFrom) >= 0 & System.DateTime.Compare(CurrentDay, DateTo) <= 0)
			{
				CalendarWeekNo = Result.CalendarWeekNo;
				Found = true;
			}

			if (!Found)
			{
				DateFrom = DateFrom.AddDays(-7);
				DateTo = DateTo.AddDays(-7);
				if (System.DateTime.Compare(CurrentDay, DateFrom) >= 0 & System.DateTime.Compare(CurrentDay, DateTo) <= 0)
				{
					CalendarWeekNo = GetCalendardWeeksOfYear(CurrentDay.Year - 1);
					Found = true;
				}
			}

			if (!Found)
			{
				Result = GetFirstCalendardWeek(CurrentDay.Year + 1);
				DateFrom = Result.DateFrom;
				DateTo = Result.DateTo;
				if (System.DateTime.Compare(CurrentDay, DateFrom) >= 0 & System.DateTime.Compare(CurrentDay, DateTo) <= 0)
				{
					CalendarWeekNo = Result.CalendarWeekNo;
					Found = true;
				}
			}

			if (!Found)
			{
				DateFrom = DateFrom.AddDays(-7);
				DateTo = DateTo.AddDays(-7);
				if (System.DateTime.Compare(CurrentDay, DateFrom) >= 0 & System.DateTime.Compare(CurrentDay, DateTo) <= 0)
				{
					CalendarWeekNo = Result.CalendarWeekNo == 1 ? GetCalendardWeeksOfYear(CurrentDay.Year) : Result.CalendarWeekNo - 1;
					Found = true;
				}
			}

			if (!Found)
			{
				Result = GetFirstCalendardWeek(CurrentDay.Year);
				int StartCalendarWeek = Result.CalendarWeekNo;
				int iStartCalendarWeek = 0;
				if (StartCalendarWeek != 1)
				{
					iStartCalendarWeek = GetCalendardWeeksOfYear(CurrentDay.Year - 1);
				}

				DateFrom = Result.DateFrom;
				DateTo = Result.DateTo;
				int CurrentYearCalendarWeeks = GetCalendardWeeksOfYear(CurrentDay.Year);
				int i = 1;
				while (i <= CurrentYearCalendarWeeks)
				{
					DateFrom = DateFrom.AddDays(7);
					DateTo = DateFrom.AddDays(6);
					StartCalendarWeek += 1;
					if (System.DateTime.Compare(CurrentDay, DateFrom) >= 0 & System.DateTime.Compare(CurrentDay, DateTo) <= 0)
					{
						break;
					}

					i += 1;
				}

				CalendarWeekNo = StartCalendarWeek - iStartCalendarWeek;
			}

			return CalendarWeekNo;
		}

		public static System.DateTime GetDate(System.DateTime MonthStartDate, int CalenderWeek, System.DayOfWeek DayName)
		{
			int StartCalenderWeek = CalendarWeek(MonthStartDate);
			System.DateTime StartDate = GetFirstDayOfWeek(MonthStartDate);
			int Delta = CalenderWeek - StartCalenderWeek;
			if (Delta < 0)
			{
				Delta = CalenderWeek;
			}

			int Offset = Delta * 7;
			switch (DayName)
			{
				case System.DayOfWeek.Tuesday:
					{
						Offset += 1;
						break;
					}
				case System.DayOfWeek.Wednesday:
					{
						Offset += 2;
						break;
					}
				case System.DayOfWeek.Thursday:
					{
						Offset += 3;
						break;
					}
				case System.DayOfWeek.Friday:
					{
						Offset += 4;
						break;
					}
				case System.DayOfWeek.Saturday:
					{
						Offset += 5;
						break;
					}
				case System.DayOfWeek.Sunday:
					{
						Offset += 6;
						break;
					}
			}

			return StartDate.AddDays(Offset);
		}

		internal static GetCalendardWeekResult GetFirstCalendardWeek(int Year)
		{
			int CalendarWeksOfBeforeYear = GetCalendardWeeksOfYear(Year - 1);
			System.DateTime NewYear = Convert.ToDateTime("01.01." + Microsoft.VisualBasic.Strings.Format(Year, "0000"));
			System.DateTime FirstDayOfWeek = GetFirstDayOfWeek(NewYear);
			int Result = -1;
			switch (NewYear.DayOfWeek)
			{
				case System.DayOfWeek.Monday:
				case System.DayOfWeek.Tuesday:
				case System.DayOfWeek.Wednesday:
				case System.DayOfWeek.Thursday:
					{
						Result = 1;
						break;
					}
				default:
					{
						Result = CalendarWeksOfBeforeYear;
						break;
					}
			}

			DateTime.GetCalendardWeekResult weekResult = new GetCalendardWeekResult();
			weekResult.CalendarWeekNo = Result;
			weekResult.DateFrom = FirstDayOfWeek;
			weekResult.DateTo = weekResult.DateFrom.AddDays(6);
			return weekResult;
		}

		public static System.DateTime GetFirstDayOfWeek(System.DateTime Day)
		{
			while (Day.DayOfWeek != System.DayOfWeek.Monday)
				Day = Day.AddDays(-1);
			return Day;
		}

		internal static int GetCalendardWeeksOfYear(int Year)
		{
			System.DateTime NewYear = Convert.ToDateTime("01.01." + Microsoft.VisualBasic.Strings.Format(Year, "0000"));
			System.DateTime NewYearsEve = Convert.ToDateTime("31.12." + Microsoft.VisualBasic.Strings.Format(Year, "0000"));
			int CalendarWeeksOfYear = 52;
			if (NewYear.DayOfWeek == System.DayOfWeek.Thursday | NewYearsEve.DayOfWeek == System.DayOfWeek.Thursday)
			{
				CalendarWeeksOfYear = 53;
			}

			return CalendarWeeksOfYear;
		}

		public static string SqlDate(System.DateTime Value, bool WithTime)
		{
			string SqlDateRet = default;
			var BlankDate = new System.DateTime();
			if (System.DateTime.Compare(Value, BlankDate) == 0)
			{
				SqlDateRet = "#" + BlankDate + "#";
			}
			else if (!WithTime)
			{
				SqlDateRet = "#" + Value.Date.Month + "/" + Value.Date.Day + "/" + Value.Date.Year + "#";
			}
			else
			{
				SqlDateRet = "#" + Value.Date.Month + "/" + Value.Date.Day + "/" + Value.Date.Year + " " + Microsoft.VisualBasic.Strings.Format(Value, "t") + "#";
			}

			return SqlDateRet;
		}

		public static GetPeriodValuesResult GetPeriodValues(string Period)
		{
			GetPeriodValuesResult GetPeriodValuesRet = new GetPeriodValuesResult();
			GetPeriodValuesRet.Month = 0;
			GetPeriodValuesRet.Year = 0;
			bool OK = true;
			string Message = "";
			string[] Elements = null;

			if (Period is null)
			{
				OK = false;
				Message = "Auszuwertende Periode wurde nicht angegeben!";
			}

			if (OK)
			{
				Period = Period.Trim();
				if (Period.Length == 0)
				{
					OK = false;
					Message = "Auszuwertende Periode wurde nicht angegeben!";
				}
			}

			if (OK)
			{
				Period = Period.Replace(" ", "/");
				Period = Period.Replace(@"\", "/");
				Elements = Period.Split(new[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
				if (Elements.Length != 2)
				{
					OK = false;
					Message = "Periode kann nicht ausgewertet werden. Monat und Jahr können nicht ermittelt werden.";
				}
			}

			if (OK)
			{
				Message = "Der angegebene Monat ist ungültig.";
				OK = false;
				if (int.TryParse(Elements[0].Trim(), out GetPeriodValuesRet.Month))
				{
					if (GetPeriodValuesRet.Month >= 1 & GetPeriodValuesRet.Month <= 12)
					{
						Message = "";
						OK = true;
					}
				}
			}

			if (OK)
			{
				Message = "Das angegebene Jahr ist ungültig.";
				OK = false;
				if (int.TryParse(Elements[1].Trim(), out GetPeriodValuesRet.Year))
				{
					if (GetPeriodValuesRet.Year >= 0)
					{
						if (GetPeriodValuesRet.Year < 2000)
						{
							GetPeriodValuesRet.Year += 2000;
						}

						Message = "";
						OK = true;
					}
				}
			}

			if (!OK)
			{
				throw new GetPeriodValueException(Message);
			}

			return GetPeriodValuesRet;
		}

		public static int GetRelativeMonth(int BeginFiscalYearMonth, int CalendarMonth)
		{
			int Monat = 0;
			if (BeginFiscalYearMonth < 1 | BeginFiscalYearMonth > 12)
			{
				throw new ArgumentException("Monat des Beginns des abweichenden Wirtschaftsjahres muss zwischen 1 und 12 liegen.");
			}

			if (CalendarMonth < 1 | CalendarMonth > 12)
			{
				throw new ArgumentException("Kalendermonat  muss zwischen 1 und 12 liegen.");
			}

			if (BeginFiscalYearMonth > 1)
			{
				Monat = CalendarMonth - BeginFiscalYearMonth + 1;
				if (Monat <= 0)
					Monat += 12;
			}
			else
			{
				Monat = CalendarMonth;
			}

			return Monat;
		}

		public static decimal GetIndustryHours(int NormalMinutes)
		{
			int Hours = NormalMinutes / 60;
			NormalMinutes -= Hours * 60;
			decimal Minuten = Convert.ToDecimal(Math.Round(NormalMinutes / 60d, 2));
			return Hours + Minuten;
		}

		public static System.DateTime GetNISTTime(int Port, int TimeOut)
		{
			System.DateTime GetNISTTimeRet = default;
			string[] AmericanSites = new[] { "time-a.nist.gov", "time-b.nist.gov", "time.nist.gov", "utcnist.colorado.edu", "nist1.datum.com" };
			System.DateTime d = default;
			System.DateTime NISTDate = default;
			string ErrorMessage = "Zeit konnte nicht abgerufen werden.";
			if (TimeOut <= 0)
			{
				TimeOut = 1000;
			}

			if (Port <= 0)
			{
				Port = 13;
			}

			foreach (string AmericanSite in AmericanSites)
			{
				bool OK = true;
				TcpClient c;
				string ErrorMessageItem;
				ErrorMessageItem = "Fehler bei Abfrage von Server: " + AmericanSite;
				try
				{
					// Setup the socket
					c = new TcpClient();
					c.ReceiveTimeout = TimeOut;
					c.Connect(AmericanSite, Port);
					NetworkStream TcpStream = c.GetStream();
					string Received = "";
					string[] ReceivedList = new string[0];
					if (TcpStream.CanRead & TcpStream.CanWrite)
					{
						byte[] ReceiveBytes = new byte[c.ReceiveBufferSize + 1];
						try
						{
							TcpStream.Read(ReceiveBytes, 0, c.ReceiveBufferSize);
							Received = Encoding.ASCII.GetString(ReceiveBytes);
						}
						catch (Exception ex)
						{
							OK = false;
							ErrorMessageItem = ErrorMessageItem + "\r\nException bei Abruf TCPClient\r\n" + ex.Message;
						}

						if (OK && Received == "")
						{
							ErrorMessageItem = ErrorMessageItem + "\r\nServer hat keine Antwort zurückgeliefert";
							OK = false;
						}

						if (OK)
						{
							ReceivedList = Received.Split(new[] { " " }, StringSplitOptions.None);
							if (ReceivedList is null || ReceivedList.Length < 6)
							{
								ErrorMessageItem = ErrorMessageItem + "\r\nLänge der vom gelieferten Time-Tokens ist kleiner als 6";
								OK = false;
							}
						}

						if (OK && ReceivedList[5] != "0")
						{
							ErrorMessageItem = ErrorMessageItem + "\r\nHealthkennzeichen <> 0";
							OK = false;
						}

						if (OK)
						{
							string[] LocalDateVal = ReceivedList[1].Split(new[] { "-" }, StringSplitOptions.None);
							string[] LocalTime = ReceivedList[2].Split(new[] { ":" }, StringSplitOptions.None);

							var UTC = new System.DateTime(Conversions.ToInteger(LocalDateVal[0]) + 2000, Conversions.ToInteger(LocalDateVal[1]), Conversions.ToInteger(LocalDateVal[2]), Conversions.ToInteger(LocalTime[0]), Conversions.ToInteger(LocalTime[1]), Conversions.ToInteger(LocalTime[2]));
							d = TimeZone.CurrentTimeZone.ToLocalTime(UTC);
							if (System.DateTime.Compare(d, NISTDate) == 0)
							{
								ErrorMessageItem = ErrorMessageItem + "\r\nServer liefert 0-Datum";
								OK = false;
							}
						}
					}

					if (OK)
					{
						break;
					}
					else
					{
						ErrorMessage = ErrorMessage + ("---------------------------------------------------------------------------------------------\r\n" + ErrorMessageItem);
					}
				}
				catch (Exception ex)
				{
					ErrorMessageItem = ErrorMessageItem + "\r\nUnerwarteter Ausnahmefehler\r\n" + ex.Message;
				}
			}

			if (System.DateTime.Compare(d, NISTDate) == 0)
			{
				throw new ApplicationException(ErrorMessage);
			}
			else
			{
				GetNISTTimeRet = d;
			}

			return GetNISTTimeRet;
		}

		public static DateRangeOverlapTypes GetDateRangeOverlapInfo(DateRange Range1, DateRange Range2, bool WithTime)
		{
			DateRangeOverlapTypes GetDateRangeOverlapInfoRet = DateRangeOverlapTypes.NoOverlaps;
			bool FoundRange = true;
			DateRange Range1Local;
			Range1Local.DateFrom = Range1.DateFrom;
			Range1Local.DateTo = Range1.DateTo;
			DateRange Range2Local;
			Range2Local.DateFrom = Range2.DateFrom;
			Range2Local.DateTo = Range2.DateTo;
			if (!WithTime)
			{
				Range1Local.DateFrom = Range1Local.DateFrom.Date;
				Range1Local.DateTo = Range1Local.DateTo.Date;
				Range2Local.DateFrom = Range2Local.DateFrom.Date;
				Range2Local.DateTo = Range2Local.DateTo.Date;
			}

			if (System.DateTime.Compare(Range1Local.DateTo, Range2Local.DateFrom) < 0 || System.DateTime.Compare(Range1Local.DateFrom, Range2Local.DateTo) > 0)
			{
				FoundRange = false;
			}

			if (FoundRange && System.DateTime.Compare(Range1Local.DateFrom, Range2Local.DateFrom) <= 0 && System.DateTime.Compare(Range2Local.DateTo, Range1Local.DateTo) <= 0)
			{
				GetDateRangeOverlapInfoRet = DateRangeOverlapTypes.IncludesComplete;
				FoundRange = false;
			}

			if (FoundRange && System.DateTime.Compare(Range2Local.DateFrom, Range1Local.DateFrom) >= 0 && System.DateTime.Compare(Range2Local.DateFrom, Range1Local.DateTo) <= 0)
			{
				GetDateRangeOverlapInfoRet = DateRangeOverlapTypes.Begin;
				FoundRange = false;
			}

			if (FoundRange && System.DateTime.Compare(Range2Local.DateTo, Range1Local.DateFrom) >= 0 && System.DateTime.Compare(Range2Local.DateTo, Range1Local.DateTo) <= 0)
			{
				GetDateRangeOverlapInfoRet = DateRangeOverlapTypes.Ends;
				FoundRange = false;
			}

			if (FoundRange && System.DateTime.Compare(Range2Local.DateFrom, Range1Local.DateFrom) <= 0 && System.DateTime.Compare(Range1Local.DateTo, Range2Local.DateTo) <= 0)
			{
				GetDateRangeOverlapInfoRet = DateRangeOverlapTypes.OverlapsComplete;
				FoundRange = false;
			}

			return GetDateRangeOverlapInfoRet;
		}

		public static bool IsDateRangeConflict(DateRange Range1, DateRange Range2, bool ConsiderTime)
		{
			bool DateRangeConflict = false;
			if (!ConsiderTime)
			{
				Range1.DateFrom = Range1.DateFrom.Date;
				Range1.DateTo = Range1.DateTo.Date;
				Range2.DateFrom = Range2.DateFrom.Date;
				Range2.DateTo = Range2.DateTo.Date;
			}

			if (System.DateTime.Compare(Range1.DateFrom, Range1.DateTo) > 0)
			{
				throw new ApplicationException("Zeitbereich 1: Datum von darf nicht hinter Datum bís liegen!");
			}

			if (System.DateTime.Compare(Range2.DateFrom, Range2.DateTo) > 0)
			{
				throw new ApplicationException("Zeitbereich 2: Datum von darf nicht hinter Datum bís liegen!");
			}

			if (System.DateTime.Compare(Range2.DateFrom, Range1.DateFrom) >= 0 & System.DateTime.Compare(Range2.DateFrom, Range1.DateTo) <= 0)
			{
				DateRangeConflict = true;
			}

			if (!DateRangeConflict)
			{
				if (System.DateTime.Compare(Range2.DateTo, Range1.DateFrom) >= 0 & System.DateTime.Compare(Range2.DateFrom, Range1.DateTo) <= 0)
				{
					DateRangeConflict = true;
				}
			}

			return DateRangeConflict;
		}

		public static int GetNormalMinutes(decimal IndustryHours)
		{
			int Hours = Convert.ToInt32(IndustryHours);
			int Minutes = Convert.ToInt32((IndustryHours - Hours) * 60);
			return Hours * 60 + Minutes;
		}

		public struct TimeValue
		{
			public int Hours;
			public int Minutes;
			public int Seconds;
			public int MilliSeconds;
		}

		public static TimeValue GetTimeValue(long MilliSeconds)
		{
			var TimeValue = new TimeValue();
			TimeValue.Hours = 0;
			TimeValue.Minutes = 0;
			TimeValue.Seconds = 0;
			TimeValue.MilliSeconds = 0;
			if (MilliSeconds > 0L)
			{
				long Value = MilliSeconds;
				TimeValue.Hours = (int)Math.Floor(Value / 3600000.0);
				Value -= TimeValue.Hours * 60L * 60 * 1000;
				TimeValue.Minutes = (int)Math.Floor(Value / 60000d);
				Value -= TimeValue.Minutes * 60 * 1000;
				TimeValue.Seconds = (int)Math.Floor(Value / 1000d);
				Value -= TimeValue.Seconds * 1000;
				TimeValue.MilliSeconds = (int)Value;
			}

			return TimeValue;
		}

		public struct DateRange
		{
			public System.DateTime DateFrom;
			public System.DateTime DateTo;
		}

		public static List<DateRange> GetFiscalYearsFromBookingPeriod(int FiscalYearBeginDay, int FiscalYearBeginMonth, System.DateTime BookingPeriodFrom, System.DateTime BookingPeriodTo)
		{
			List<DateRange> GetFiscalYearsFromBookingPeriodRet = new List<DateRange>();
			System.DateTime EmptyDate = new System.DateTime();
			if (System.DateTime.Compare(BookingPeriodFrom, EmptyDate) == 0)
			{
				throw new ArgumentException("Der Beginn der Buchungsperiode muss angegeben werden.");
			}

			if (System.DateTime.Compare(BookingPeriodTo, EmptyDate) == 0)
			{
				throw new ArgumentException("Das Ende der Buchungsperiode muss angegeben werden.");
			}

			if (System.DateTime.Compare(BookingPeriodFrom, BookingPeriodTo) > 0)
			{
				throw new ArgumentException("Der Begin der Buchungsperiode darf nicht hinter dem Ende der Buchungsperiode liegen");
			}

			int YearDiff = BookingPeriodFrom.Date.Year;
			var BeginFiscalYear = new System.DateTime(YearDiff, FiscalYearBeginMonth, FiscalYearBeginDay);
			bool ContinueSearch = true;
			while (ContinueSearch)
			{
				ContinueSearch = false;
				BeginFiscalYear = new System.DateTime(YearDiff, FiscalYearBeginMonth, FiscalYearBeginDay);
				if (System.DateTime.Compare(BeginFiscalYear.Date, BookingPeriodFrom.Date) > 0)
				{
					ContinueSearch = true;
					YearDiff -= 1;
				}
			}

			ContinueSearch = true;
			while (ContinueSearch)
			{
				ContinueSearch = false;
				System.DateTime EndFiscalYear = BeginFiscalYear.AddYears(1).AddMonths(-1);
				EndFiscalYear = new System.DateTime(EndFiscalYear.Year, EndFiscalYear.Month, System.DateTime.DaysInMonth(EndFiscalYear.Year, EndFiscalYear.Month));
				DateRange DateRange;
				DateRange.DateFrom = BeginFiscalYear;
				DateRange.DateTo = EndFiscalYear;
				if (!(System.DateTime.Compare(BeginFiscalYear.Date, BookingPeriodTo.Date) > 0 | System.DateTime.Compare(EndFiscalYear.Date, BookingPeriodFrom.Date) < 0))
				{
					GetFiscalYearsFromBookingPeriodRet.Add(DateRange);
				}

				if (System.DateTime.Compare(EndFiscalYear.Date, BookingPeriodTo.Date) < 0)
				{
					ContinueSearch = true;
					BeginFiscalYear = EndFiscalYear.AddDays(1);
				}
			}

			return GetFiscalYearsFromBookingPeriodRet;
		}

		public enum DateRangeOverlapTypes
		{
			NoOverlaps = 0,
			Begin = 1,
			Ends = 2,
			IncludesComplete = 3,
			OverlapsComplete = 4
		}

		public struct GetCalendardWeekResult
		{
			public int CalendarWeekNo;
			public System.DateTime DateFrom;
			public System.DateTime DateTo;
		}
	}
}
