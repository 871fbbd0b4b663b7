using System;
using System.Configuration;
using System.Drawing;
using CheckUpBE;
using CheckUpBF;
using CheckUpBF.Face;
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

    static int NewId() { return 700000000 + new Random(Guid.NewGuid().GetHashCode()).Next(90000000); }

    [Fact]
    public void Added_and_removed_combos_of_a_registration_go_to_the_hospital_interface()
    {
        var q = new QueryBF();
        int reg = NewId();
        q.execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id) values (" + reg + ", " + reg + ", 3)");
        q.execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id) values (" + (reg + 1) + ", " + reg + ", 7)");
        var bf = new Hospital_InterfaceBF();
        Assert.True(bf.CheckInToHospitaInterface(reg));
        Assert.True(bf.DelComToHospitaInterface(reg, "7,"));
    }

    static string Picture(bool across)
    {
        string path = System.IO.Path.GetTempFileName() + ".png";
        using (var b = new Bitmap(64, 64))
        {
            for (int x = 0; x < 64; x++)
                for (int y = 0; y < 64; y++) { int g = (across ? x : y) * 4; b.SetPixel(x, y, Color.FromArgb(g, g, g)); }
            b.Save(path, System.Drawing.Imaging.ImageFormat.Png);
        }
        return path;
    }

    [Fact]
    public void Faces_are_saved_to_libraries_and_found_again()
    {
        string url = "http://" + ConfigurationManager.AppSettings["FaceServer"];
        var q = new QueryBF();
        foreach (var p in new[] { new[] { "70001", url }, new[] { "70002", "tj" }, new[] { "70003", "pw" }, new[] { "70004", "1" }, new[] { "70005", "2" }, new[] { "70006", "0.9" }, new[] { "70007", "3" } })
            q.execSql("update jb_sys_para_lst set para_values = '" + p[1] + "' where para_code = '" + p[0] + "'");
        string across = Picture(true), down = Picture(false), sfz = null;
        using (new WebApi.FaceServer(url, "tj", "pw"))
        {
            FaceBF.SaveAllFace(across, "110105194912310021");
            FaceBF.SaveCheckInFace(down, "11010519491231002X");
            Assert.True(FaceBF.QueryFace(across, ref sfz));
            Assert.Equal("110105194912310021", sfz);
            Assert.True(FaceBF.QueryFace(down, ref sfz));
            Assert.Equal("11010519491231002X", sfz);
            Assert.False(FaceBF.QueryFaceBase(down, "1", ref sfz));
            Assert.Equal("", sfz);
        }
    }

    [Fact]
    public void Web_api_reads_photos_hospital_item_codes_and_blood_sampling_faults()
    {
        var q = new QueryBF();
        int id = NewId();
        q.execSql("insert into jb_worker_lst(worker_id, worker_name, real_name) values (" + id + ", 'pacs" + id + "', '影像医生')");
        q.execSql("insert into tj_clientphoto(photo_id, reg_id, modify_by, file_name, memo_jg) values (" + id + ", " + id + ", " + id + ", 'a.jpg', '未见异常')");
        q.execSql("insert into xm_item(item_id, item_name, item_code) values (" + id + ", '彩超', 'CC" + id + "')");
        q.execSql("insert into cx_reg_bar_group(reg_bar_gr_id, reg_id, com_names, bz) values (" + id + ", " + id + ", '血常规', '溶血')");
        q.execSql("insert into cx_reg_bar_group(reg_bar_gr_id, reg_id, com_names) values (" + (id + 1) + ", " + id + ", '肝功能')");

        var bf = new WebBF();
        var photo = bf.GetImageInfoByRegId(id);
        Assert.Equal("影像医生", photo.Rows[0]["real_name"]);
        Assert.Equal("未见异常", photo.Rows[0]["memo_jg"]);
        Assert.Equal("体检中心", bf.GetLocalHospital().Rows[0]["hospital_name"]);
        Assert.Equal(id.ToString(), bf.GetKsXmIdByCode(" CC" + id + " "));
        Assert.Equal("CC" + id, bf.GetKsXmCodeById(id));
        Assert.Equal("0", bf.GetKsXmIdByCode(" "));
        Assert.Equal("0", bf.GetKsXmIdByCode("CC-none"));
        Assert.Equal("", bf.GetKsXmCodeById(0));
        var faults = bf.GetErorBloodInfo(id);
        Assert.Single(faults.Rows);
        Assert.Equal("溶血", faults.Rows[0]["异常情况"]);
    }

    [Fact]
    public void Web_api_calls_that_fail_report_the_fault()
    {
        string nobody = "127.0.0.1:9";
        var bf = new WebBF();
        var got = bf.GetWeb_CheckDate(new Chcek_Out_CheckDateBE(), nobody, "u", "p");
        Assert.Equal("false", got.operationResult.result);
        Assert.Equal("-1", got.operationResult.rtnCode);
        Assert.StartsWith("错误", got.operationResult.retDesc);
        Assert.Equal("false", bf.SetWeb_MainChecData(new Check_Main_SaveBE(), nobody, "u", "p").result);
        Assert.Empty(bf.GetWorkNum(new Query_Workload_BE(), nobody, "u", "p"));
    }
}
