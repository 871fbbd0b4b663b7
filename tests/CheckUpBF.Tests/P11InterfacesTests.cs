using System;
using CheckUpBF;
using Xunit;

public class P11InterfacesTests
{
    [Fact]
    public void Input_is_validated_and_parsed()
    {
        string id = "11010519491231002";
        Assert.False(BLLValidate.ValidateIDCard(ref id));
        id = "110105491231002";
        Assert.True(BLLValidate.ValidateIDCard(ref id));
        Assert.Equal("11010519491231002X", id);
        id = "110105194912310021";
        Assert.False(BLLValidate.ValidateIDCard(ref id));
        id = "110105210012310020";
        Assert.False(BLLValidate.ValidateIDCard(ref id));

        Assert.Equal("密码必须在6-18位之间", BLLValidate.ValidatePassWord("12345", "12345"));
        Assert.Equal("两次输入的密码不相同", BLLValidate.ValidatePassWord("123456", "123457"));
        Assert.Equal("", BLLValidate.ValidatePassWord("123456", "123456"));
        Assert.Equal("登录账号必须在3--18位之间", BLLValidate.ValidateLoginNme("ab"));

        Assert.Equal(12, BLLCommon.ChangeNumber("12"));
        Assert.Equal(0, BLLCommon.ChangeNumber("1x"));
        Assert.Equal(0d, BLLCommon.ChangeDouble(""));
        Assert.Equal(new DateTime(2026, 12, 7), BLLDateTime.GetMonday(new DateTime(2026, 12, 13)));
        Assert.Equal(new DateTime(2026, 12, 7), BLLDateTime.GetMonday(new DateTime(2026, 12, 9)));
    }

    [Fact]
    public void Messages_waiting_to_be_sent_are_counted_listed_and_finished()
    {
        var q = new QueryBF();
        int worker = 900000 + new Random(Guid.NewGuid().GetHashCode()).Next(90000), act = -worker;
        q.execSql("insert into w_activity_pointer_lst(activity_id, subject, description, owning_worker_id, state_code) values (" + act + ", '复查', '请复查血压', " + worker + ", 0)");
        q.execSql("insert into w_short_message_lst(activity_id, phone_number) values (" + act + ", '13800000000')");
        q.execSql("insert into w_activity_pointer_lst(activity_id, subject, description, owning_worker_id, state_code) values (" + (act + 1) + ", '报告', '报告已出', " + worker + ", 0)");
        q.execSql("insert into w_email_lst(activity_id, sender, to_recipients) values (" + (act + 1) + ", 'a@x.cn', 'b@x.cn')");

        var bf = new W_SeeBack();
        Assert.Equal(1, bf.getNeedSendSmsCount(worker));
        Assert.Equal(1, bf.getNeedSendEmailCount(worker));
        Assert.Single(bf.getNeedSendSmsList().Select("activity_id = " + act + " and phone_number = '13800000000'"));
        Assert.Single(bf.getNeedSendEmailList().Select("activity_id = " + (act + 1)));

        Assert.Equal(0, bf.finishActivityByActivityID(act, worker));
        Assert.Equal(0, bf.getNeedSendSmsCount(worker));
        Assert.Equal(1, bf.finishActivityByActivityID(act, worker));
    }
}
