/*
 * Holds the fields of one imported check item as plain properties with no validation.
 * imp_tj_check_itemBF.Insert_Tj_Check_Item reads most of them and binds each one to the procedure
 * parameter of the same name, except that Place is sent as p_com_id.
 */
namespace CheckUpBF
{
    //导入项目信息类
    public class imp_Tj_check_itemBE
    {
        /// <summary>
        /// Not bound by Insert_Tj_Check_Item, so a value set here does not reach the insert.
        /// </summary>
        private int check_item_id;

        public int Check_item_id
        {
            get { return check_item_id; }
            set { check_item_id = value; }
        }
        private int reg_id;

        public int Reg_id
        {
            get { return reg_id; }
            set { reg_id = value; }
        }
        private int item_type_id;

        public int Item_type_id
        {
            get { return item_type_id; }
            set { item_type_id = value; }
        }
        private int origin_id;

        public int Origin_id
        {
            get { return origin_id; }
            set { origin_id = value; }
        }
        private int item_id;

        public int Item_id
        {
            get { return item_id; }
            set { item_id = value; }
        }
        private int create_by;

        public int Create_by
        {
            get { return create_by; }
            set { create_by = value; }
        }
        /// <summary>
        /// Modify_by, Use_state_id and Modify_time are likewise not sent by the insert.
        /// </summary>
        private int modify_by;

        public int Modify_by
        {
            get { return modify_by; }
            set { modify_by = value; }
        }
        private int use_state_id;

        public int Use_state_id
        {
            get { return use_state_id; }
            set { use_state_id = value; }
        }
        private int check_result_flag_id;

        public int Check_result_flag_id
        {
            get { return check_result_flag_id; }
            set { check_result_flag_id = value; }
        }
        private string check_rusult;

        public string Check_rusult
        {
            get { return check_rusult; }
            set { check_rusult = value; }
        }
        private string result_state;

        public string Result_state
        {
            get { return result_state; }
            set { result_state = value; }
        }
        /// <summary>
        /// Is_checked and Is_giveup are ints rather than bools and are passed unchanged as Int32.
        /// </summary>
        private int is_checked;

        public int Is_checked
        {
            get { return is_checked; }
            set { is_checked = value; }
        }
        /// <summary>
        /// Kept as text and bound as DbType.String, so it must be in a format the receiving
        /// procedure accepts.
        /// </summary>
        private string check_time;

        public string Check_time
        {
            get { return check_time; }
            set { check_time = value; }
        }
        /// <summary>
        /// Up and Down are bound as the decimals p_up and p_down, and stay 0 when left unset.
        /// </summary>
        private decimal up;

        public decimal Up
        {
            get { return up; }
            set { up = value; }
        }
        private decimal down;

        public decimal Down
        {
            get { return down; }
            set { down = value; }
        }
        /// <summary>
        /// Reaches the insert as p_com_id, not under its own name.
        /// </summary>
        private int place;

        public int Place
        {
            get { return place; }
            set { place = value; }
        }
        private string memo;

        public string Memo
        {
            get { return memo; }
            set { memo = value; }
        }
        private string modify_time;

        public string Modify_time
        {
            get { return modify_time; }
            set { modify_time = value; }
        }
        private int is_giveup;

        public int Is_giveup
        {
            get { return is_giveup; }
            set { is_giveup = value; }
        }
    }
}
