/*
 * Runs the outward-facing pieces: input validation and parsing, queued SMS and e-mail activities,
 * combos handed to the hospital (HIS) interface, face libraries on a face server, FTP downloads,
 * the web API client WebBF, and the import of LIS lab results into a registration. Some tests
 * switch system parameters in jb_sys_para_lst and set them back in a finally block, because every
 * test shares one database. Servers opened with using (WebApi.FaceServer,
 * WebApi.CheckMainApiServer) live only for their block. Row ids come from NewId or Ids.Draw so
 * that tests don't collide.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Drawing;
using CheckUpBE;
using CheckUpBF;
using CheckUpBF.Face;
using CheckUpInterFace;
using Xunit;

public class InterfacesTests
{
    [Fact]
    public void Input_is_validated_and_parsed()
    {
        string id = "11010519491231002";
        // A 17-digit number is refused.
        Assert.False(BLLValidate.ValidateIDCard(ref id));
        id = "110105491231002";
        // A 15-digit number is accepted and rewritten to 18 digits: "19" is put before the
        // two-digit year and the check character added, so 110105 49 1231 002 becomes
        // 11010519491231002X.
        Assert.True(BLLValidate.ValidateIDCard(ref id));
        Assert.Equal("11010519491231002X", id);
        // Same digits, but the check character is 1 instead of the X computed above, so the number
        // is refused.
        id = "110105194912310021";
        Assert.False(BLLValidate.ValidateIDCard(ref id));
        // A number whose birth date reads 2100-12-31 is refused.
        id = "110105210012310020";
        Assert.False(BLLValidate.ValidateIDCard(ref id));

        // Passwords need 6–18 characters and both entries must match. Login names need 3–18. An
        // empty string means the input passed.
        Assert.Equal("密码必须在6-18位之间", BLLValidate.ValidatePassWord("12345", "12345"));
        Assert.Equal("两次输入的密码不相同", BLLValidate.ValidatePassWord("123456", "123457"));
        Assert.Equal("", BLLValidate.ValidatePassWord("123456", "123456"));
        Assert.Equal("登录账号必须在3--18位之间", BLLValidate.ValidateLoginNme("ab"));

        Assert.Equal(12, BLLCommon.ChangeNumber("12"));
        // Text that does not parse gives 0 rather than an exception, and the same holds for an
        // empty double.
        Assert.Equal(0, BLLCommon.ChangeNumber("1x"));
        Assert.Equal(0d, BLLCommon.ChangeDouble(""));
        // 2026-12-13 is a Sunday and maps back to Monday the 7th, so Sunday ends the week instead
        // of starting the next one. Wednesday the 9th maps to the same Monday.
        Assert.Equal(new DateTime(2026, 12, 7), BLLDateTime.GetMonday(new DateTime(2026, 12, 13)));
        Assert.Equal(new DateTime(2026, 12, 7), BLLDateTime.GetMonday(new DateTime(2026, 12, 9)));
    }

    [Fact]
    public void Messages_waiting_to_be_sent_are_counted_listed_and_finished()
    {
        var q = new QueryBF();
        // Activity ids are the negated worker id, -worker for the SMS and -worker + 1 for the
        // e-mail. With draws more than 20 apart, no other test uses them.
        int worker = Ids.Draw(900000, 90000), act = -worker;
        // Activities with state_code 0 and an SMS or e-mail row are counted as waiting for their
        // owning worker.
        q.execSql("insert into w_activity_pointer_lst(activity_id, subject, description, owning_worker_id, state_code) values (" + act + ", '复查', '请复查血压', " + worker + ", 0)");
        q.execSql("insert into w_short_message_lst(activity_id, phone_number) values (" + act + ", '13800000000')");
        q.execSql("insert into w_activity_pointer_lst(activity_id, subject, description, owning_worker_id, state_code) values (" + (act + 1) + ", '报告', '报告已出', " + worker + ", 0)");
        q.execSql("insert into w_email_lst(activity_id, sender, to_recipients) values (" + (act + 1) + ", 'a@x.cn', 'b@x.cn')");

        var bf = new W_SeeBack();
        Assert.Equal(1, bf.getNeedSendSmsCount(worker));
        Assert.Equal(1, bf.getNeedSendEmailCount(worker));
        Assert.Single(bf.getNeedSendSmsList().Select("activity_id = " + act + " and phone_number = '13800000000'"));
        Assert.Single(bf.getNeedSendEmailList().Select("activity_id = " + (act + 1)));

        // The first call returns 0 and takes the SMS out of the waiting count. A second call on
        // the same activity returns 1.
        Assert.Equal(0, bf.finishActivityByActivityID(act, worker));
        Assert.Equal(0, bf.getNeedSendSmsCount(worker));
        Assert.Equal(1, bf.finishActivityByActivityID(act, worker));
    }

    /// <summary>
    /// Ids from 700000000 to 789999999, apart from the lower ranges used elsewhere in the tests.
    /// </summary>
    static int NewId() { return Ids.Draw(700000000, 90000000); }

    [Fact]
    public void Added_and_removed_combos_of_a_registration_go_to_the_hospital_interface()
    {
        var q = new QueryBF();
        int reg = NewId();
        // Two combos, 3 and 7, on one registration.
        q.execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id) values (" + reg + ", " + reg + ", 3)");
        q.execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id) values (" + (reg + 1) + ", " + reg + ", 7)");
        var bf = new Hospital_InterfaceBF();
        Assert.True(bf.CheckInToHospitaInterface(reg));
        Assert.True(bf.DelComToHospitaInterface(reg, "7,"));
        // Without the HIS parameter both calls still return true, but nothing reaches the hospital
        // side.
        Assert.Null(HisCheckUpInterFace.Order(reg));

        WithHis(() =>
        {
            ICheckUp his = new InterFaceConfig().CheckUpConfig("HIS");
            his.Kh_client = new Kh_clientBE { Cid = reg, Name = "郑一" };
            // The client and the registration must be sent to the hospital system first, or the
            // combo calls throw.
            his.OutputPersonBaseInfo2();
            his.SendClinetManager(reg.ToString(), reg.ToString());
            var sending = new Hospital_InterfaceBF();
            Assert.True(sending.CheckInToHospitaInterface(reg));
            Assert.True(sending.DelComToHospitaInterface(reg, "7,"));
            // Combo 3 stays ordered and 7 is listed as removed. DelComToHospitaInterface takes a
            // comma-terminated id list.
            Assert.Equal(new[] { "3" }, HisCheckUpInterFace.Order(reg).Combos);
            Assert.Equal(new[] { "7" }, HisCheckUpInterFace.Order(reg).Removed);
            // reg + 1 was never sent, so the call throws a plain Exception naming that
            // registration.
            Assert.Equal("医院系统中没有该登记：" + (reg + 1), Assert.Throws<Exception>(() => sending.CheckInToHospitaInterface(reg + 1)).Message);
        });
    }

    // Runs with the hospital system as the check-up interface (system parameter interface_kh_tj_info), then sets none again.
    internal static void WithHis(Action run)
    {
        var q = new QueryBF();
        q.execSql("update jb_sys_para_lst set para_values = 'HIS' where para_code = 'interface_kh_tj_info'");
        // The finally block clears the parameter even when an assertion inside fails, so later
        // tests don't run against HIS.
        try { run(); }
        finally { q.execSql("update jb_sys_para_lst set para_values = '' where para_code = 'interface_kh_tj_info'"); }
    }

    internal static string Picture(bool across)
    {
        // GetTempFileName creates an empty temp file. The picture goes to a new path with ".png"
        // added.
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
        // Writes the face settings read from parameters 70001–70007. The first three match the
        // address, user and password the server below is opened with.
        foreach (var p in new[] { new[] { "70001", url }, new[] { "70002", "tj" }, new[] { "70003", "pw" }, new[] { "70004", "1" }, new[] { "70005", "2" }, new[] { "70006", "0.9" }, new[] { "70007", "3" } })
            q.execSql("update jb_sys_para_lst set para_values = '" + p[1] + "' where para_code = '" + p[0] + "'");
        string across = Picture(true), down = Picture(false), sfz = null;
        using (new WebApi.FaceServer(url, "tj", "pw"))
        {
            // One face goes to the library SaveAllFace uses and the other to the check-in library.
            // QueryFace finds both and returns their ID numbers through sfz.
            FaceBF.SaveAllFace(across, "110105194912310021");
            FaceBF.SaveCheckInFace(down, "11010519491231002X");
            Assert.True(FaceBF.QueryFace(across, ref sfz));
            Assert.Equal("110105194912310021", sfz);
            Assert.True(FaceBF.QueryFace(down, ref sfz));
            Assert.Equal("11010519491231002X", sfz);
            // Searching only library "1" misses the check-in face and resets sfz to "".
            Assert.False(FaceBF.QueryFaceBase(down, "1", ref sfz));
            Assert.Equal("", sfz);
        }
        // The server now expects another password than the stored parameter, so saving throws
        // "连接人脸数据失败！".
        using (new WebApi.FaceServer(url, "tj", "changed"))
            Assert.Equal("连接人脸数据失败！", Assert.Throws<Exception>(() => FaceBF.SaveCheckInFace(down, "11010519491231002X")).Message);
    }

    // Copies a file the build put in the tests' folder beside the host program (here the test runner).
    internal static void BesideProgram(string name)
    {
        System.IO.File.Copy(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name), System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, name), true);
    }

    // Puts a file on the tests' FTP server (tests/vsftpd.conf, serving the folder FtpRoot) at path.
    internal static void OnFtp(string path, byte[] content)
    {
        string file = System.IO.Path.Combine(ConfigurationManager.AppSettings["FtpRoot"], path);
        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
        System.IO.File.WriteAllBytes(file, content);
    }

    [Fact]
    public void Ftp_downloads_bring_the_files_the_server_holds()
    {
        // WindowConfig.xml supplies the FTP address, user and password read by xmlBF and FtpBF.
        BesideProgram("WindowConfig.xml");
        byte[] photo = System.IO.File.ReadAllBytes(Picture(true));
        // A per-test folder name keeps this test's files apart on the server and in the temp
        // folder.
        string dir = "p" + NewId(), server = new xmlBF().GetNodeValue("Config/ftp/ftpServerIP");
        // Download fetches /编码.jpg from the server, user and password of WindowConfig.xml's Config/ftp.
        OnFtp("编码.jpg", photo);
        var got = new System.IO.MemoryStream();
        // Download returns an open stream, and using closes it after the copy.
        using (var s = new FtpBF().Download()) s.CopyTo(got);
        Assert.Equal(photo, got.ToArray());
        OnFtp(dir + "/相片.png", photo);
        Assert.Equal(photo, new FtpBF().getPhoto(dir + "/相片.png", "anonymous", "checkup"));

        // An empty string from Connection and DownloadFile means success. A wrong password makes
        // Connection return a message starting "ftp连接失败".
        var ftp = new CommonAccess.FluentFtpHelper(server + "/" + dir, "", "anonymous", "checkup");
        Assert.Equal("", ftp.Connection());
        string local = System.IO.Path.Combine(System.IO.Path.GetTempPath(), dir);
        Assert.Equal("", ftp.DownloadFile(local, "", "相片.png"));
        Assert.Equal(photo, System.IO.File.ReadAllBytes(System.IO.Path.Combine(local, "相片.png")));
        Assert.StartsWith("ftp连接失败", new CommonAccess.FluentFtpHelper(server, "", "anonymous", "wrong").Connection());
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
        // The local hospital name must be "体检中心" in the test database.
        Assert.Equal("体检中心", bf.GetLocalHospital().Rows[0]["hospital_name"]);
        // Item codes are matched after trimming spaces. A blank code or an unknown one gives "0",
        // and id 0 gives an empty code.
        Assert.Equal(id.ToString(), bf.GetKsXmIdByCode(" CC" + id + " "));
        Assert.Equal("CC" + id, bf.GetKsXmCodeById(id));
        Assert.Equal("0", bf.GetKsXmIdByCode(" "));
        Assert.Equal("0", bf.GetKsXmIdByCode("CC-none"));
        Assert.Equal("", bf.GetKsXmCodeById(0));
        // Of the two lab barcode groups, only the one with a bz note is returned, with the note
        // under 异常情况.
        var faults = bf.GetErorBloodInfo(id);
        Assert.Single(faults.Rows);
        Assert.Equal("溶血", faults.Rows[0]["异常情况"]);
    }

    [Fact]
    public void Web_api_calls_that_fail_report_the_fault()
    {
        string nobody = "127.0.0.1:9";
        var bf = new WebBF();
        // Nothing answers at this address. Each call returns a failure object instead of throwing:
        // result "false", rtnCode "-1", a retDesc starting "错误", and an empty list from
        // GetWorkNum.
        var got = bf.GetWeb_CheckDate(new Chcek_Out_CheckDateBE(), nobody, "u", "p");
        Assert.Equal("false", got.operationResult.result);
        Assert.Equal("-1", got.operationResult.rtnCode);
        Assert.StartsWith("错误", got.operationResult.retDesc);
        Assert.Equal("false", bf.SetWeb_MainChecData(new Check_Main_SaveBE(), nobody, "u", "p").result);
        Assert.Empty(bf.GetWorkNum(new Query_Workload_BE(), nobody, "u", "p"));
    }

    [Fact]
    public void Main_checks_saved_to_the_web_api_are_read_by_state_and_fid_changed_and_counted()
    {
        string api = ConfigurationManager.AppSettings["CheckMainWebApi"];
        var bf = new WebBF();
        int fid = NewId();
        using (new WebApi.CheckMainApiServer(api, "tj", "pw"))
        {
            // Two main checks by one doctor, both in state 1.
            Assert.Equal("true", bf.SetWeb_MainChecData(new Check_Main_SaveBE { fid = fid, customer_fid = 1, check_state = 1, check_doctor = "王医生", main_check_result = "血压偏高" }, api, "tj", "pw").result);
            bf.SetWeb_MainChecData(new Check_Main_SaveBE { fid = fid + 1, customer_fid = 2, check_state = 1, check_doctor = "王医生" }, api, "tj", "pw");
            Assert.Equal("血压偏高", bf.GetWorkInfoByFid(new Check_Main_SaveBE { fid = fid }, api, "tj", "pw").data.list.Single().main_check_result);
            // After the change, filtering by state 2 returns only this fid.
            Assert.Equal("true", bf.ChangeCheckMainState(new Check_Main_SaveBE { fid = fid, check_state = 2 }, api, "tj", "pw").result);
            Assert.Equal(fid, bf.GetWeb_CheckDate(new Chcek_Out_CheckDateBE { check_state = 2 }, api, "tj", "pw").data.list.Single().fid);
            // Today's range counts both checks for the doctor. The week ending at today's date
            // returns none.
            WorkNumBE work = bf.GetWorkNum(new Query_Workload_BE { begin_date = DateTime.Today, end_date = DateTime.Today.AddDays(1) }, api, "tj", "pw").Single();
            Assert.Equal(new object[] { "王医生", 2 }, new object[] { work.check_doctor, work.work_num });
            Assert.Empty(bf.GetWorkNum(new Query_Workload_BE { begin_date = DateTime.Today.AddDays(-7), end_date = DateTime.Today }, api, "tj", "pw"));

            // An unknown fid gives result "false" with "无此体检".
            OperationResult none = bf.ChangeCheckMainState(new Check_Main_SaveBE { fid = fid + 2, check_state = 2 }, api, "tj", "pw");
            Assert.Equal(new[] { "false", "无此体检" }, new[] { none.result, none.retDesc });
            Assert.Equal("false", bf.GetWorkInfoByFid(new Check_Main_SaveBE { fid = fid + 2 }, api, "tj", "pw").operationResult.result);
            // A wrong password gets an HTTP 401, which shows up in retDesc.
            Assert.Contains("401", bf.GetWeb_CheckDate(new Chcek_Out_CheckDateBE { check_state = 2 }, api, "tj", "other").operationResult.retDesc);
        }
    }

    [Fact]
    public void A_customers_other_checks_rechecks_and_pictures_are_read_from_the_web_api()
    {
        string api = ConfigurationManager.AppSettings["CheckMainWebApi"], guid = Guid.NewGuid().ToString("N");
        var bf = new WebBF();
        int fid = NewId();
        byte[] png = System.IO.File.ReadAllBytes(Picture(true));
        using (new WebApi.CheckMainApiServer(api, "tj", "pw"))
        {
            // Customer 9 has three checks: fid, a recheck fid + 1, and fid + 2, used below as the
            // current one. Customer 8 has a recheck that must not appear.
            bf.SetWeb_MainChecData(new Check_Main_SaveBE { fid = fid, customer_fid = 9, main_check_result = "脂肪肝" }, api, "tj", "pw");
            bf.SetWeb_MainChecData(new Check_Main_SaveBE { fid = fid + 1, customer_fid = 9, main_check_result = "复查肝功", is_recheck = true }, api, "tj", "pw");
            bf.SetWeb_MainChecData(new Check_Main_SaveBE { fid = fid + 2, customer_fid = 9 }, api, "tj", "pw");
            bf.SetWeb_MainChecData(new Check_Main_SaveBE { fid = fid + 3, customer_fid = 8, is_recheck = true }, api, "tj", "pw");
            // The picture is saved under guid and linked to fid.
            Assert.True(ImageHelper.SavePhotoByApi(new FileServiceBE { FileGuid = guid, FileBytes = png, fid = fid }, api, "tj", "pw").IsSucess);

            // The history of customer 9 leaves out the current check fid + 2 and the other
            // customer.
            Assert.Equal(new[] { fid, fid + 1 }, bf.GetMainCheckHistory(fid + 2, 9, api, "tj", "pw").data.list.Select(h => h.fid).OrderBy(f => f));
            // GetCheckHistory keeps only the rechecks.
            Assert.Equal("复查肝功", bf.GetCheckHistory(fid + 2, 9, api, "tj", "pw").data.list.Single().main_check_result);
            GetMainCheckHistoryReturn image = bf.GetCheckPhysicalImagesHistory(fid + 2, 9, api, "tj", "pw").data.list.Single();
            Assert.Equal(new object[] { fid, guid }, new object[] { image.fid, image.FileGuid });
            Assert.Equal(png, bf.GetWeb_PhotoData(new FileServiceReturnBE { FileGuid = guid }, api, "tj", "pw").data.list.Single().FileBytes);
            Assert.Equal(png, ImageHelper.GetPhotoApi(guid, api, "tj", "pw").fileServiceBE.FileBytes);
            // An unknown guid gives "无此图片". A save without bytes gives "缺少图片", and a wrong
            // password gives RetCode "-200".
            Assert.Equal("无此图片", ImageHelper.GetPhotoApi("none", api, "tj", "pw").opt_resultP.RetMessage);
            Assert.Equal("缺少图片", ImageHelper.SavePhotoByApi(new FileServiceBE { FileGuid = guid }, api, "tj", "pw").RetMessage);
            Assert.Equal("-200", ImageHelper.SavePhotoByApi(new FileServiceBE { FileGuid = guid, FileBytes = png }, api, "tj", "other").RetCode);
        }
    }

    // A registration with four items of one department, their LIS codes and a lab barcode (= reg_bar_gr_id),
    // and the LIS results for that barcode: above and within a range, a text result that is not and one that
    // is among the item's normal results, and a code the system lacks.
    static int LisCase(string receiver)
    {
        var q = new QueryBF();
        // day = id % 2000 spreads receive dates from 2020-01-01, so GetCheckUser for that day sees
        // few other cases.
        int id = NewId(), day = id % 2000;
        q.execSql("insert into jb_worker_lst(worker_id, worker_name) values (" + id + ", 'lisr" + id + "')");
        q.execSql("insert into jb_worker_lst(worker_id, worker_name) values (" + (id + 1) + ", 'lisc" + id + "')");
        q.execSql("insert into xm_item(item_id, item_name, father) values (" + id + ", '检验科', 0)");
        q.execSql("insert into kh_client(cid, ccode, name) values (" + id + ", 'C" + id + "', '张三')");
        q.execSql("insert into tj_regist(reg_id, cid, barcode, check_state_id) values (" + id + ", " + id + ", 'B" + id + "', 1)");
        q.execSql("insert into cx_reg_bar_group(reg_bar_gr_id, reg_id, com_names) values (" + id + ", " + id + ", '血常规')");
        q.execSql("insert into cx_blood_bar_bube_bar(blood_bar_bube_bar_id, reg_id, blood_bar, bube_bar) values (" + id + ", " + id + ", '" + id + "', 'T" + id + "')");
        // The insert prefix ends inside testid, right after id. The k or 9 appended later
        // completes the LIS code. Since id + "" + k is text, id 700000123 and k 2 give 7000001232,
        // the same code as xm_item_lis below.
        string lis = "insert into zhlis.vi_testresult_tj(per_doctadviseno, barcode_tj, testid, testresult, reflo, refhi, hint, receiver, checkoperator, receivetime) values ('" + id + "', 'B" + id + "', '" + id;
        string rest = "', '" + receiver.Replace("{id}", id.ToString()) + "', 'lisc" + id + "', date'2020-01-01' + interval " + day + " day)";
        // Each entry supplies testresult, reflo, refhi and hint in turn.
        string[] results = { "12.5', '3.5', '9.5', '↑", "阳性', '', '', 'H", "5.0', '3.5', '9.5', '", "阴性', '', '', '" };
        for (int k = 1; k <= 4; k++)
        {
            q.execSql("insert into xm_item(item_id, item_name, father) values (" + (id + k) + ", '项目" + k + "', " + id + ")");
            q.execSql("insert into xm_item_lis(item_lis_id, item_id, lis_id, use_state_id) values (" + (id + k) + ", " + (id + k) + ", '" + id + k + "', 1)");
            // Each item's normal result is "阴性" with flag 1.
            q.execSql("insert into xm_result_disc(result_disc_id, item_id, check_result_flag_id, result) values (" + (id + k) + ", " + (id + k) + ", 1, '阴性')");
            q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, is_checked) values (" + (id + k) + ", " + id + ", " + (id + k) + ", 0)");
            q.execSql(lis + k + "', '" + results[k - 1] + rest);
        }
        // Code id + "9" has no item mapping.
        q.execSql(lis + "9', '1.0', '', '', '" + rest);
        return id;
    }

    [Fact]
    public void Lis_results_are_imported_into_the_registration()
    {
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("zh-CN");
        int id = LisCase("LISR{id}");
        var q = new QueryBF();
        var bf = new InPutLisDataFendaVio();
        string day = new DateTime(2020, 1, 1).AddDays(id % 2000).ToString("yyyy-MM-dd");
        // The lab barcode shown is the blood bar, which is id.
        Assert.Equal(id.ToString(), bf.GetCheckUser(day).Select("登记编号 = " + id)[0]["实验室条码"].ToString());
        Assert.Equal("张三", bf.GetCheckUserByBarcode("B" + id).Rows[0]["姓名"]);

        string err = "";
        // The unmapped code makes Insert return false, and err names the lab number and that code.
        // The mapped results are still written.
        Assert.False(bf.Insert(id.ToString(), ref err, id.ToString()));
        Assert.Equal("实验室号码：" + id + " Lis项目编号：" + id + "9", err);
        var items = q.GetTable("select check_rusult, check_result_flag_id, result_state, memo, is_checked, create_by, modify_by from tj_check_item where reg_id = " + id + " order by item_id");
        // 12.5 above 3.5–9.5 gets flag 2, the hint ↑ and memo "3.5-9.5", and is marked checked.
        // create_by is the receiver's worker id, modify_by the check operator's (id + 1).
        Assert.Equal("12.5|2|↑|3.5-9.5|1|" + id + "|" + (id + 1), string.Join("|", items.Rows[0].ItemArray));
        Assert.Equal("阳性|2|||", string.Join("|", items.Rows[1].ItemArray).Substring(0, 7));
        // Flags in item order: above range 2, a text not among the normal results 2, within range
        // 1, the normal text 1.
        Assert.Equal("2 2 1 1", string.Join(" ", items.Rows.Cast<System.Data.DataRow>().Select(r => r["check_result_flag_id"])));
        Assert.Equal(1, q.GetInt("select count(*) from tj_ks_summary where reg_id = " + id + " and item_id = " + id));
        // A department summary is created on the department item, and the registration moves to
        // check state 4.
        Assert.Equal(4, q.GetInt("select check_state_id from tj_regist where reg_id = " + id));
    }

    [Fact]
    public void A_lis_text_result_fills_each_item_its_test_maps_to()
    {
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("zh-CN");
        int id = LisCase("LISR{id}");
        var q = new QueryBF();
        // A fifth item mapped to the same LIS code as item 2, so both take that one result.
        q.execSql("insert into xm_item(item_id, item_name, father) values (" + (id + 5) + ", '项目5', " + id + ")");
        q.execSql("insert into xm_item_lis(item_lis_id, item_id, lis_id, use_state_id) values (" + (id + 5) + ", " + (id + 5) + ", '" + id + "2', 1)");
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, is_checked) values (" + (id + 5) + ", " + id + ", " + (id + 5) + ", 0)");
        string err = "";
        new InPutLisDataFendaVio().Insert(id.ToString(), ref err, id.ToString());
        Assert.Equal("阳性 阳性", string.Join(" ", q.GetTable("select check_rusult from tj_check_item where item_id in (" + (id + 2) + ", " + (id + 5) + ")").Rows.Cast<System.Data.DataRow>().Select(r => r[0])));
    }

    [Fact]
    public void Lis_import_stops_at_an_operator_the_system_lacks()
    {
        int id = LisCase("nobody{id}");
        string err = "";
        // The receiver account is missing, so the import throws before marking any item checked.
        var ex = Assert.Throws<MyException>(() => new InPutLisDataFendaVio().Insert(id.ToString(), ref err, id.ToString()));
        Assert.Equal("lis操作员账号：nobody" + id + " 未在体检软件中创建账号，请在体检软件中创建后，重新导入！", ex.s);
        Assert.Equal(0, new QueryBF().GetInt("select count(*) from tj_check_item where is_checked = 1 and reg_id = " + id));
    }

    [Fact]
    public void Web_api_lists_departments_paid_only_when_checking_needs_payment()
    {
        var q = new QueryBF();
        int id = NewId();
        q.execSql("insert into ka_client_class(client_class_id, class_name) values (" + id + ", '散客')");
        q.execSql("insert into kh_client(cid, ccode, name, client_class_id) values (" + id + ", 'C" + id + "', '李四', " + id + ")");
        q.execSql("insert into tj_regist(reg_id, cid, barcode, check_state_id) values (" + id + ", " + id + ", 'W" + id + "', 1)");
        for (int k = 0; k < 3; k++)
        {
            // Three departments with codes "K" + k + id and window place k, each with one item id
            // + 3 + k.
            q.execSql("insert into xm_item(item_id, item_name, item_code, father, window_place) values (" + (id + k) + ", '科室" + k + "', 'K" + k + id + "', 0, " + k + ")");
            q.execSql("insert into xm_item_node_type(xm_item_node_type_id, item_id, note_meaning_type_id) values (" + (id + k) + ", " + (id + k) + ", 1)");
            q.execSql("insert into xm_item(item_id, item_name, father, window_place) values (" + (id + 3 + k) + ", '项目" + k + "', " + (id + k) + ", 1)");
            // Item type 1 only for department 0; only department 2's item is paid.
            q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, item_type_id, is_pay) values (" + (id + k) + ", " + id + ", " + (id + 3 + k) + ", " + (k == 0 ? 1 : 2) + ", " + (k == 2 ? 1 : 0) + ")");
        }
        // A checked combo that contains department 0's item, so that department reads "已检".
        // Department 1 has nothing checked and reads "无".
        q.execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id, is_checked) values (" + id + ", " + id + ", " + id + ", 1)");
        q.execSql("insert into tc_com_detail(com_detail_id, com_id, item_id) values (" + id + ", " + id + ", " + (id + 3) + ")");
        q.execSql("insert into tj_ks_summary(ks_summary_id, item_id, reg_id) values (" + id + ", " + id + ", " + id + ")");
        q.execSql("insert into tj_ks_sumary_detail(ks_sumary_detail_id, ks_summary_id, sum_content) values (" + id + ", " + id + ", '未见异常')");

        var bf = new WebBF();
        Assert.Equal(3, bf.GetCheckItemInfo(id).Rows.Count);
        Assert.Equal("未见异常", bf.GetKsSummaryInfo(id).Rows[0]["sum_content"]);
        var all = bf.GetKsState(id, "W" + id);
        Assert.Equal(3, all.Rows.Count);
        Assert.Equal("已检", all.Select("ks_id = " + id)[0]["state"]);
        Assert.Equal("无", all.Select("ks_id = " + (id + 1))[0]["state"]);
        try
        {
            // With parameter '54' set to 1, only K0 and K2 are listed, in ks_place order.
            q.execSql("update jb_sys_para_lst set para_values = '1' where para_code = '54'");
            var paid = bf.GetKsState(id, "W" + id);
            Assert.Equal(new[] { "K0" + id, "K2" + id }, paid.Select("", "ks_place").Select(r => r["ks_code"].ToString()));
            // The client class memo "免费" brings all three departments back.
            q.execSql("update ka_client_class set memo = '免费' where client_class_id = " + id);
            Assert.Equal(3, bf.GetKsState(id, "W" + id).Rows.Count);
        }
        finally
        {
            // The finally block restores '0' so other tests see the usual department list.
            q.execSql("update jb_sys_para_lst set para_values = '0' where para_code = '54'");
        }
    }
}
