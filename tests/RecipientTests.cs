/*
 * Writes two users and a group holding both, then checks that SICore picks each address by whether
 * the current hour falls in that user's working hours for today.
 */
using System;
using Xunit;

namespace ServerInspector.Tests
{
    public class RecipientTests
    {
        /// <summary>
        /// One character per hour of the day, all '0' except the current hour; at 14:xx the result
        /// has hourMark at index 14.
        /// </summary>
        private static string Day(char hourMark)
        {
            char[] hours = new string('0', 24).ToCharArray();
            hours[DateTime.Now.Hour] = hourMark;
            return new string(hours);
        }

        [Fact]
        public void UsersAndGroupsGiveTheirAddressesByWorkingHours()
        {
            TestEnvironment.NewDataFolder();
            string today = DateTime.Now.DayOfWeek.ToString();
            CfgUser working = new CfgUser { Id = Guid.NewGuid(), EMail = "w@example.org", Mobile = "111", EMailDuringWorking = true, EMmailOutsideWorking = false, SmsDuringWorking = false, SmsOutsideWorking = true };
            CfgUser off = new CfgUser { Id = Guid.NewGuid(), EMail = "o@example.org", Mobile = "222", EMailDuringWorking = true, EMmailOutsideWorking = false, SmsDuringWorking = true, SmsOutsideWorking = true };
            // Only working gets hours for today, through the property named after the weekday,
            // with Wednesday's property spelled "Wedensday". off keeps none, so its lookups follow
            // the outside-working flags: no e-mail, SMS to 222.
            typeof(CfgUser).GetProperty(today == "Wednesday" ? "Wedensday" : today).SetValue(working, Day('1'));
            CfgUsersGroups users = new CfgUsersGroups();
            users.Add(working);
            users.Add(off);
            users.Write();
            CfgGroup group = new CfgGroup { Id = Guid.NewGuid() };
            group.UsersFortThisGroup.Add(working.Id.ToString());
            group.UsersFortThisGroup.Add(off.Id.ToString());
            CfgGroups groups = new CfgGroups();
            groups.GroupList.Add(group);
            groups.Write();

            Assert.Equal("w@example.org", SICore.getUserEMailFromID(working.Id.ToString(), today));
            Assert.Equal("", SICore.getUserEMailFromID(off.Id.ToString(), today));
            Assert.Equal("", SICore.getUserSMSFromID(working.Id.ToString(), today));
            // Group results list each chosen address followed by a comma.
            Assert.Equal("w@example.org,", SICore.getEMailsFromGroup(group.Id.ToString(), today));
            Assert.Equal("222,", SICore.getSMSFromGroup(group.Id.ToString(), today));
            Assert.Equal("", SICore.getUserEMailFromID(group.Id.ToString(), today));
        }
    }
}
