using System.Linq;
using Xunit;
using Dates = oblaDor.DateTime;
using DateTime = System.DateTime;

namespace Tests.OblaDor
{
    /// <summary>oblaDor.DateTime (die NIST-Zeit prüft tests/Web).</summary>
    public class DateTimeTests : OblaDorTest
    {
        [Theory]
        [InlineData(2020, 12, 31, 53)]
        [InlineData(2021, 1, 3, 53)]
        [InlineData(2021, 1, 4, 1)]
        [InlineData(2024, 12, 30, 1)]
        [InlineData(2025, 12, 28, 52)]
        [InlineData(2026, 1, 1, 1)]
        [InlineData(2027, 1, 1, 53)]
        [InlineData(2024, 6, 15, 24)]
        public void CalendarWeek_AtYearEnds(int year, int month, int day, int week)
        {
            Assert.Equal(week, Dates.CalendarWeek(new DateTime(year, month, day)));
        }

        [Fact]
        public void CalendarWeek_IsTheIsoWeekOfEveryDay()
        {
            var calendar = new System.Globalization.GregorianCalendar();
            for (DateTime day = new DateTime(2000, 1, 1); day.Year <= 2040; day = day.AddDays(1))
            {
                // ISO 8601: die Woche gehört zum Jahr ihres Donnerstags
                DateTime thursday = day.AddDays(3 - ((int)day.DayOfWeek + 6) % 7);
                Assert.True(calendar.GetWeekOfYear(thursday, System.Globalization.CalendarWeekRule.FirstFourDayWeek, System.DayOfWeek.Monday) == Dates.CalendarWeek(day), day.ToShortDateString());
            }
        }

        [Fact]
        public void MonthsAndPeriods()
        {
            Assert.Equal("März", Dates.GetMonthName(3));
            Assert.Equal(3, Dates.GetMonthNo("märz"));
            Assert.Throws<System.ArgumentException>(() => Dates.GetMonthNo("Brumaire"));
            Dates.GetPeriodValuesResult period = Dates.GetPeriodValues(" 3/24 ");
            Assert.Equal(3, period.Month);
            Assert.Equal(2024, period.Year);
            Assert.Equal(2023, Dates.GetPeriodValues(@"12\2023").Year);
            Assert.Equal("Der angegebene Monat ist ungültig.", Assert.Throws<Dates.GetPeriodValueException>(() => Dates.GetPeriodValues("13/2024")).Message);
            Assert.Equal("Auszuwertende Periode wurde nicht angegeben!", Assert.Throws<Dates.GetPeriodValueException>(() => Dates.GetPeriodValues("")).Message);
            Assert.Equal(11, Dates.GetRelativeMonth(4, 2));
            Assert.Equal(2, Dates.GetRelativeMonth(1, 2));
            Assert.Throws<System.ArgumentException>(() => Dates.GetRelativeMonth(0, 2));
        }

        [Fact]
        public void FiscalYearsOfABookingPeriod()
        {
            var years = Dates.GetFiscalYearsFromBookingPeriod(1, 7, new DateTime(2023, 3, 1), new DateTime(2024, 8, 31));
            Assert.Equal(new[] { new DateTime(2022, 7, 1), new DateTime(2023, 7, 1), new DateTime(2024, 7, 1) }, years.Select(y => y.DateFrom));
            Assert.Equal(new DateTime(2023, 6, 30), years[0].DateTo);
            Assert.Throws<System.ArgumentException>(() => Dates.GetFiscalYearsFromBookingPeriod(1, 1, new DateTime(2024, 2, 1), new DateTime(2024, 1, 1)));
        }

        [Fact]
        public void RangesTimesAndSqlDates()
        {
            var march = new Dates.DateRange { DateFrom = new DateTime(2024, 3, 1), DateTo = new DateTime(2024, 3, 31) };
            var spring = new Dates.DateRange { DateFrom = new DateTime(2024, 3, 20), DateTo = new DateTime(2024, 5, 31) };
            var week = new Dates.DateRange { DateFrom = new DateTime(2024, 3, 4), DateTo = new DateTime(2024, 3, 10) };
            Assert.Equal(Dates.DateRangeOverlapTypes.IncludesComplete, Dates.GetDateRangeOverlapInfo(march, week, false));
            Assert.Equal(Dates.DateRangeOverlapTypes.Begin, Dates.GetDateRangeOverlapInfo(march, spring, false));
            Assert.Equal(Dates.DateRangeOverlapTypes.Ends, Dates.GetDateRangeOverlapInfo(spring, march, false));
            Assert.True(Dates.IsDateRangeConflict(march, spring, false));
            Assert.True(Dates.IsDateRangeConflict(week, march, false));
            Assert.False(Dates.IsDateRangeConflict(week, spring, false));
            Assert.Throws<System.ApplicationException>(() => Dates.IsDateRangeConflict(new Dates.DateRange { DateFrom = march.DateTo, DateTo = march.DateFrom }, week, false));
            Assert.Equal(1.5m, Dates.GetIndustryHours(90));
            Assert.Equal(90, Dates.GetNormalMinutes(1.5m));
            Dates.TimeValue time = Dates.GetTimeValue(3723004);
            Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { time.Hours, time.Minutes, time.Seconds, time.MilliSeconds });
            Assert.Equal("#3/5/2024 14:30#", Dates.SqlDate(new DateTime(2024, 3, 5, 14, 30, 0), true));
            Assert.Equal(new DateTime(2024, 3, 14), Dates.GetDate(new DateTime(2024, 3, 1), 11, System.DayOfWeek.Thursday));
        }
    }
}
