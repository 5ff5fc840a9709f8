// Message classes of the Proto assembly:
// public fields only, numbered 1..n in declaration order by ProtoMessage's codec.
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// Proto1049 adds no members to ProtoMessage, as do the many other empty classes below. They
    /// differ from one another only by type, so two instances of different empty classes carry no
    /// field that tells them apart.
    /// </summary>
    public class Proto1049 : ProtoMessage { }
    /// <summary>
    /// Proto10001 has eight fields. Counting in declaration order, base_polish is 1 and
    /// special_jewel is 8. Four of them are references: three nested messages and one
    /// List&lt;ProtoPairObj&gt;. On a freshly constructed instance all four are null, as C#
    /// defaults reference fields, so they must be assigned before anything is read through them.
    /// </summary>
    public class Proto10001 : ProtoMessage
    {
        /// <summary>
        /// base_polish nests three levels deep. ProtoEquipPolish holds ProtoEquipPolishStruct
        /// values, and each of those holds a List&lt;ProtoEquipPolishAttrInfo&gt;. A fully
        /// populated value therefore needs an object created at every level.
        /// </summary>
        public ProtoEquipPolish base_polish;
        public int bind_status;
        /// <summary>
        /// extras_attr is a single ProtoEquipPolishStruct, the same type ProtoEquipPolish uses for
        /// cur_polish_info and single_polish_info, so one wrapper list of attribute entries sits
        /// underneath.
        /// </summary>
        public ProtoEquipPolishStruct extras_attr;
        public int item_id;
        /// <summary>
        /// Each ProtoPairObj in jewel_lists is just two ints, obj_id and obj_value. The list type
        /// does not stop the same obj_id from appearing twice.
        /// </summary>
        public List<ProtoPairObj> jewel_lists;
        /// <summary>
        /// ProtoEquip carries fields with these same names but in a different order. Here
        /// luck_value is field 6 and refine_level field 7; in ProtoEquip refine_level is 4 and
        /// luck_value 7. A shared name does not imply a shared position.
        /// </summary>
        public int luck_value;
        public int refine_level;
        public ProtoPairObj special_jewel;
    }
    /// <summary>
    /// Proto10002 and Proto10003 declare the same two ints in the same order (bind_status 1,
    /// item_id 2). Values map field for field between them, but they remain distinct types that
    /// cannot be assigned to each other.
    /// </summary>
    public class Proto10002 : ProtoMessage
    {
        public int bind_status;
        public int item_id;
    }
    public class Proto10003 : ProtoMessage
    {
        public int bind_status;
        public int item_id;
    }
    public class Proto10004 : ProtoMessage { }
    public class Proto10005 : ProtoMessage { }
    public class Proto10006 : ProtoMessage { }
    /// <summary>
    /// Proto10100011 and Proto10100022 have the identical three-int layout buy_amount 1, item_id 2,
    /// shop_type 3. Proto10100023 inserts role_name as its third field, which pushes shop_type to
    /// position 4.
    /// </summary>
    public class Proto10100011 : ProtoMessage
    {
        public int buy_amount;
        public int item_id;
        public int shop_type;
    }
    public class Proto10100012 : ProtoMessage
    {
        public int shop_type;
    }
    public class Proto10100021 : ProtoMessage
    {
        public int shop_type;
    }
    public class Proto10100022 : ProtoMessage
    {
        public int buy_amount;
        public int item_id;
        public int shop_type;
    }
    /// <summary>
    /// Compared with Proto10100022, role_name is the extra member here. It sorts between item_id
    /// and shop_type, so counting in declaration order shop_type becomes 4 instead of 3.
    /// </summary>
    public class Proto10100023 : ProtoMessage
    {
        public int buy_amount;
        public int item_id;
        /// <summary>
        /// role_name is a string reference, so a newly built instance holds null here, not an empty
        /// string, until it is assigned.
        /// </summary>
        public string role_name;
        public int shop_type;
    }
    public class Proto10100024 : ProtoMessage
    {
        public int item_id;
    }
    public class Proto10100025 : ProtoMessage
    {
        public int item_id;
    }
    /// <summary>
    /// Proto10100031 mixes widths: beast_id is an int while role_id is a long. Proto11400501
    /// declares beast_id as a long, so copying a beast_id from that message into this one needs an
    /// explicit narrowing cast.
    /// </summary>
    public class Proto10100031 : ProtoMessage
    {
        public int beast_id;
        public int query_type;
        public long role_id;
    }
    public class Proto10100150 : ProtoMessage
    {
        public int friend_type;
    }
    /// <summary>
    /// Proto10100151 pairs an int with a List&lt;long&gt;. A fresh instance leaves role_id null, so
    /// a builder has to create the list before adding ids to it.
    /// </summary>
    public class Proto10100151 : ProtoMessage
    {
        public int friend_type;
        public List<long> role_id;
    }
    /// <summary>
    /// Proto10100152 holds a List&lt;long&gt; role_id like Proto10100151 but declares it first.
    /// Here role_id is field 1; there it is field 2.
    /// </summary>
    public class Proto10100152 : ProtoMessage
    {
        public List<long> role_id;
        public int src_friend_type;
    }
    /// <summary>
    /// Proto10100153 carries a single string and nothing else. A fresh instance holds null in name.
    /// </summary>
    public class Proto10100153 : ProtoMessage
    {
        public string name;
    }
    public class Proto10100155 : ProtoMessage
    {
        public long role_id;
    }
    /// <summary>
    /// Proto10100156 puts the int op_type before the long role_id, giving positions 1 and 2.
    /// </summary>
    public class Proto10100156 : ProtoMessage
    {
        public int op_type;
        public long role_id;
    }
    public class Proto10100157 : ProtoMessage
    {
        public long role_id;
    }
    public class Proto10100160 : ProtoMessage { }
    public class Proto10100161 : ProtoMessage { }
    public class Proto10100162 : ProtoMessage { }
    public class Proto10100202 : ProtoMessage
    {
        public int activity_id;
    }
    public class Proto10100203 : ProtoMessage
    {
        public int activity_id;
    }
    public class Proto10100303 : ProtoMessage
    {
        public long role_id;
    }
    public class Proto10100304 : ProtoMessage
    {
        public long role_id;
    }
    public class Proto10100307 : ProtoMessage
    {
        public long role_id;
    }
    /// <summary>
    /// Proto10100309 and Proto10100310 are identical in layout: respone_type (int, 1) and role_id
    /// (List&lt;long&gt;, 2).
    /// </summary>
    public class Proto10100309 : ProtoMessage
    {
        public int respone_type;
        public List<long> role_id;
    }
    public class Proto10100310 : ProtoMessage
    {
        public int respone_type;
        public List<long> role_id;
    }
    public class Proto10100401 : ProtoMessage
    {
        public int fb_id;
    }
    public class Proto10100405 : ProtoMessage
    {
        public long role_id;
    }
    public class Proto10100406 : ProtoMessage
    {
        public long leader_id;
    }
    public class Proto10100407 : ProtoMessage { }
    /// <summary>
    /// Proto10100408 matches Proto10100309 in shape, an int followed by a List&lt;long&gt; named
    /// role_id, though the int has a different name.
    /// </summary>
    public class Proto10100408 : ProtoMessage
    {
        public int oper_type;
        public List<long> role_id;
    }
    /// <summary>
    /// ready_state is a bool, so a fresh instance reads false here until it is set.
    /// </summary>
    public class Proto10100409 : ProtoMessage
    {
        public bool ready_state;
    }
    public class Proto10100410 : ProtoMessage
    {
        public int oper_type;
    }
    public class Proto10100413 : ProtoMessage
    {
        public int fb_id;
    }
    public class Proto10100414 : ProtoMessage
    {
        public int script_sort;
    }
    public class Proto10100416 : ProtoMessage
    {
        public int is_introduction;
    }
    public class Proto10100417 : ProtoMessage
    {
        public long role_id;
    }
    /// <summary>
    /// Proto10100501 holds seven ints. In declaration order color is 1, price is 5 and sub_type is
    /// 7. Proto50100501 echoes main_type, page_index, sort_type and sub_type, but at other
    /// positions.
    /// </summary>
    public class Proto10100501 : ProtoMessage
    {
        public int color;
        public int level;
        public int main_type;
        public int page_index;
        public int price;
        public int sort_type;
        public int sub_type;
    }
    /// <summary>
    /// Proto10100502 holds six ints, with send_brocast last at 6.
    /// </summary>
    public class Proto10100502 : ProtoMessage
    {
        public int item_amount;
        public int item_index;
        public int money_amount;
        public int money_type;
        public int sale_type;
        public int send_brocast;
    }
    /// <summary>
    /// Proto10100503 shares buy_amount and item_id with the 10100011 group but ends with
    /// market_index instead of shop_type.
    /// </summary>
    public class Proto10100503 : ProtoMessage
    {
        public int buy_amount;
        public int item_id;
        public int market_index;
    }
    public class Proto10100504 : ProtoMessage
    {
        public int page_index;
    }
    public class Proto10100505 : ProtoMessage
    {
        public int market_index;
    }
    /// <summary>
    /// Proto10100506 reuses money_amount, money_type and send_brocast from Proto10100502 but puts
    /// market_index first. For example, money_amount is 2 here and 3 there, and send_brocast is 4
    /// here and 6 there.
    /// </summary>
    public class Proto10100506 : ProtoMessage
    {
        public int market_index;
        public int money_amount;
        public int money_type;
        public int send_brocast;
    }
    public class Proto10100507 : ProtoMessage
    {
        public int item_id;
    }
    public class Proto10100601 : ProtoMessage
    {
        public int page_index;
        public int show_join;
    }
    /// <summary>
    /// Proto10100602 has one int followed by two strings. league_intro at 2 sorts ahead of
    /// league_name at 3, and both are null until assigned.
    /// </summary>
    public class Proto10100602 : ProtoMessage
    {
        public int create_type;
        public string league_intro;
        public string league_name;
    }
    /// <summary>
    /// apply_set is a List&lt;long&gt;. The type allows duplicate ids and does not order them.
    /// </summary>
    public class Proto10100604 : ProtoMessage
    {
        public List<long> apply_set;
    }
    public class Proto10100605 : ProtoMessage
    {
        public long league_index;
    }
    public class Proto10100611 : ProtoMessage
    {
        public string league_intro;
    }
    /// <summary>
    /// Proto10100613 holds three ints in alphabetical order: donate_number 1, donate_type 2,
    /// send_flag 3.
    /// </summary>
    public class Proto10100613 : ProtoMessage
    {
        public int donate_number;
        public int donate_type;
        public int send_flag;
    }
    public class Proto10100614 : ProtoMessage
    {
        public int page_index;
    }
    public class Proto10100615 : ProtoMessage
    {
        public int page_index;
    }
    /// <summary>
    /// Proto10100616, Proto10100617 and Proto10100618 share one layout, a single long role_index,
    /// and differ only by type.
    /// </summary>
    public class Proto10100616 : ProtoMessage
    {
        public long role_index;
    }
    public class Proto10100617 : ProtoMessage
    {
        public long role_index;
    }
    public class Proto10100618 : ProtoMessage
    {
        public long role_index;
    }
    /// <summary>
    /// Proto10100619 and Proto10100620 are identical single List&lt;long&gt; messages named
    /// role_set.
    /// </summary>
    public class Proto10100619 : ProtoMessage
    {
        public List<long> role_set;
    }
    public class Proto10100620 : ProtoMessage
    {
        public List<long> role_set;
    }
    public class Proto10100621 : ProtoMessage
    {
        public int page_index;
    }
    public class Proto10100624 : ProtoMessage
    {
        public int shop_type;
    }
    public class Proto10100625 : ProtoMessage
    {
        /// <summary>
        /// Proto10100625 declares buy_item, buy_number and shop_type, in that order.
        /// </summary>
        public int buy_item;
        public int buy_number;
        public int shop_type;
    }
    public class Proto10100628 : ProtoMessage
    {
        public int skill_id;
    }
    /// <summary>
    /// Proto10100632 holds two ints, accept_force then auto_accept. accept_force reappears as field
    /// 1 of Proto50100615.
    /// </summary>
    public class Proto10100632 : ProtoMessage
    {
        public int accept_force;
        public int auto_accept;
    }
    public class Proto10100633 : ProtoMessage
    {
        public int page_index;
    }
    public class Proto10100642 : ProtoMessage
    {
        public int open_mode;
    }
    public class Proto10100645 : ProtoMessage
    {
        public int type;
    }
    public class Proto10100648 : ProtoMessage
    {
        public long role_id;
    }
    /// <summary>
    /// Proto10100701 puts data_type before rank_type. Proto10100702 has rank_type first and a long
    /// role_id second.
    /// </summary>
    public class Proto10100701 : ProtoMessage
    {
        public int data_type;
        public int rank_type;
    }
    public class Proto10100702 : ProtoMessage
    {
        public int rank_type;
        public long role_id;
    }
    public class Proto10100802 : ProtoMessage
    {
        public int page_index;
    }
    /// <summary>
    /// Proto10100804 and Proto10100805 are identical: item_id 1, item_index 2, item_num 3.
    /// </summary>
    public class Proto10100804 : ProtoMessage
    {
        public int item_id;
        public int item_index;
        public int item_num;
    }
    public class Proto10100805 : ProtoMessage
    {
        public int item_id;
        public int item_index;
        public int item_num;
    }
    /// <summary>
    /// Proto10100806 leads with a long apply_id and follows with the int opt.
    /// </summary>
    public class Proto10100806 : ProtoMessage
    {
        public long apply_id;
        public int opt;
    }
    public class Proto10100807 : ProtoMessage { }
    /// <summary>
    /// Proto10100903 alternates types: content (string, 1), is_submit (int, 2), title (string, 3),
    /// type (int, 4). Proto50100901 has content, title and type without is_submit, which shifts
    /// title to 2.
    /// </summary>
    public class Proto10100903 : ProtoMessage
    {
        public string content;
        public int is_submit;
        public string title;
        public int type;
    }
    public class Proto10100904 : ProtoMessage
    {
        public long record_id;
    }
    /// <summary>
    /// Proto10100904 and Proto10100905 both carry only a long record_id. Proto10100906 adds an int
    /// score after it.
    /// </summary>
    public class Proto10100905 : ProtoMessage
    {
        public long record_id;
    }
    public class Proto10100906 : ProtoMessage
    {
        public long record_id;
        public int score;
    }
    public class Proto10101003 : ProtoMessage
    {
        public int rank;
    }
    /// <summary>
    /// Proto10101201, Proto10101202 and Proto10101203 are three identical single-int layouts that
    /// differ only by type.
    /// </summary>
    public class Proto10101201 : ProtoMessage
    {
        public int team_script;
    }
    public class Proto10101202 : ProtoMessage
    {
        public int team_script;
    }
    public class Proto10101203 : ProtoMessage
    {
        public int team_script;
    }
    public class Proto10101204 : ProtoMessage
    {
        public int script_sort;
    }
    public class Proto10101302 : ProtoMessage
    {
        public int item_id;
        public int item_num;
    }
    public class Proto10101402 : ProtoMessage
    {
        public int type;
    }
    public class Proto10101403 : ProtoMessage
    {
        public int type;
    }
    /// <summary>
    /// Proto10101406 adds a long receiver_id as third field after two ints already seen in
    /// Proto10101302.
    /// </summary>
    public class Proto10101406 : ProtoMessage
    {
        public int item_id;
        public int item_num;
        public long receiver_id;
    }
    public class Proto10101408 : ProtoMessage
    {
        public int reply;
    }
    public class Proto10101411 : ProtoMessage
    {
        public long wedding_id;
    }
    /// <summary>
    /// Proto10101412 extends the single-long Proto10101411 with a string wishes at position 2.
    /// </summary>
    public class Proto10101412 : ProtoMessage
    {
        public long wedding_id;
        public string wishes;
    }
    public class Proto10101414 : ProtoMessage
    {
        public int choice;
    }
    public class Proto10101502 : ProtoMessage
    {
        public int team_icon;
        public string team_name;
    }
    public class Proto10101503 : ProtoMessage
    {
        public int data_type;
        public int show_no_full;
    }
    public class Proto10101504 : ProtoMessage
    {
        public long team_id;
    }
    public class Proto10101505 : ProtoMessage { }
    /// <summary>
    /// Proto10101506 puts the long apply_id before an int reply. Proto80101404 declares reply as a
    /// long instead.
    /// </summary>
    public class Proto10101506 : ProtoMessage
    {
        public long apply_id;
        public int reply;
    }
    public class Proto10101507 : ProtoMessage
    {
        public long target_id;
    }
    public class Proto10101508 : ProtoMessage
    {
        public long teamer_id;
    }
    public class Proto10101509 : ProtoMessage
    {
        public int data_type;
    }
    public class Proto10101510 : ProtoMessage
    {
        public long team_id;
    }
    public class Proto10101511 : ProtoMessage
    {
        public string role_name;
    }
    public class Proto10101512 : ProtoMessage
    {
        public int reply_type;
        public long team_id;
    }
    /// <summary>
    /// Proto10101517 leads with a long bet_team_id, followed by two ints, copper and promot_turns.
    /// </summary>
    public class Proto10101517 : ProtoMessage
    {
        public long bet_team_id;
        public int copper;
        public int promot_turns;
    }
    /// <summary>
    /// Proto10101519 places the int promot_turns between two longs: left_team_id 1, promot_turns 2,
    /// right_team_id 3.
    /// </summary>
    public class Proto10101519 : ProtoMessage
    {
        public long left_team_id;
        public int promot_turns;
        public long right_team_id;
    }
    public class Proto10101521 : ProtoMessage
    {
        public int data_type;
    }
    public class Proto10101522 : ProtoMessage
    {
        public int promot_turns;
    }
    public class Proto10101606 : ProtoMessage
    {
        public int type;
    }
    public class Proto10101607 : ProtoMessage
    {
        public int item_amount;
        public int item_id;
        public int type;
    }
    public class Proto10101701 : ProtoMessage
    {
        public int will;
    }
    public class Proto10101703 : ProtoMessage
    {
        public string new_promise;
    }
    public class Proto10101708 : ProtoMessage
    {
        public int index;
    }
    public class Proto10101801 : ProtoMessage { }
    public class Proto10101802 : ProtoMessage
    {
        public int page;
    }
    /// <summary>
    /// Proto10200001 holds account (string, 1), role_id (long, 2) and session (string, 3).
    /// Proto10700101 repeats account and session around a different middle field.
    /// </summary>
    public class Proto10200001 : ProtoMessage
    {
        public string account;
        public long role_id;
        public string session;
    }
    /// <summary>
    /// Proto10200002 carries both a byte[] vcontent (3) and a string wcontent (5). voice_len (4) is
    /// a separate int that this class does not derive from vcontent.Length, so a sender sets both.
    /// </summary>
    public class Proto10200002 : ProtoMessage
    {
        public int channel;
        public int type;
        /// <summary>
        /// vcontent is an array reference and defaults to null, not to a zero-length array.
        /// </summary>
        public byte[] vcontent;
        public int voice_len;
        public string wcontent;
    }
    /// <summary>
    /// Proto10200003 is Proto10200002 with the int channel replaced by a long dst_role_id at
    /// position 1. type, vcontent, voice_len and wcontent keep positions 2 to 5.
    /// </summary>
    public class Proto10200003 : ProtoMessage
    {
        public long dst_role_id;
        public int type;
        public byte[] vcontent;
        public int voice_len;
        public string wcontent;
    }
    public class Proto10200004 : ProtoMessage
    {
        public int time_offset;
    }
    /// <summary>
    /// Proto10200005 adds a long peer_role_id in front of the time_offset that Proto10200004
    /// carries alone, moving time_offset from 1 to 2.
    /// </summary>
    public class Proto10200005 : ProtoMessage
    {
        public long peer_role_id;
        public int time_offset;
    }
    /// <summary>
    /// Proto10200006 pairs an int channel with a long voice_id. Proto50200006 carries voice_id at
    /// position 2 as well.
    /// </summary>
    public class Proto10200006 : ProtoMessage
    {
        public int channel;
        public long voice_id;
    }
    public class Proto10200007 : ProtoMessage
    {
        public long flaunt_id;
    }
    /// <summary>
    /// drop_id is an int here but a long in Proto50400002 and Proto80400112. Narrowing from those
    /// needs an explicit cast, and values above 2,147,483,647 do not fit.
    /// </summary>
    public class Proto10400002 : ProtoMessage
    {
        public int drop_id;
    }
    public class Proto10400003 : ProtoMessage
    {
        public long goods_id;
    }
    public class Proto10400005 : ProtoMessage
    {
        public int item_index;
        public int use_type;
    }
    public class Proto10400006 : ProtoMessage
    {
        public int tips_flag;
    }
    /// <summary>
    /// Proto10400109 holds arrive_tick (int, 1), step_list (List&lt;ProtoCoord&gt;, 2) and toward
    /// (int, 3). Proto80400105 declares arrive_tick as a long.
    /// </summary>
    public class Proto10400109 : ProtoMessage
    {
        public int arrive_tick;
        /// <summary>
        /// Each ProtoCoord in step_list is a pixel_x and pixel_y pair. The list is null on a new
        /// instance and has no fixed length.
        /// </summary>
        public List<ProtoCoord> step_list;
        public int toward;
    }
    public class Proto10400110 : ProtoMessage { }
    public class Proto10400111 : ProtoMessage
    {
        public int scene_id;
    }
    /// <summary>
    /// Proto10400112, Proto10400113 and Proto10400114 are identical pixel_x and pixel_y pairs.
    /// </summary>
    public class Proto10400112 : ProtoMessage
    {
        public int pixel_x;
        public int pixel_y;
    }
    public class Proto10400113 : ProtoMessage
    {
        public int pixel_x;
        public int pixel_y;
    }
    public class Proto10400114 : ProtoMessage
    {
        public int pixel_x;
        public int pixel_y;
    }
    /// <summary>
    /// Proto10400116 and Proto10400118 share one layout: pixel_x 1, pixel_y 2, scene_id 3.
    /// Proto50100157 matches it too.
    /// </summary>
    public class Proto10400116 : ProtoMessage
    {
        public int pixel_x;
        public int pixel_y;
        public int scene_id;
    }
    /// <summary>
    /// Proto10400117 has six fields with longs at both ends: attack_id 1 and target_id 6.
    /// Proto80400225 shares attack_id, dart_type, pixel_x and pixel_y but adds a long mover_id at
    /// 3.
    /// </summary>
    public class Proto10400117 : ProtoMessage
    {
        public long attack_id;
        public int dart_type;
        public int pixel_x;
        public int pixel_y;
        public int skill_id;
        public long target_id;
    }
    public class Proto10400118 : ProtoMessage
    {
        public int pixel_x;
        public int pixel_y;
        public int scene_id;
    }
    /// <summary>
    /// Proto10400201 has a long target_id at 5 as well as target_list at 6, whose ProtoSkillTarget
    /// entries each hold one long target_id. Proto80400201 carries these six plus three more, which
    /// shifts every position.
    /// </summary>
    public class Proto10400201 : ProtoMessage
    {
        public int skill_id;
        public int skill_pixel_x;
        public int skill_pixel_y;
        public int skill_step;
        public long target_id;
        public List<ProtoSkillTarget> target_list;
    }
    public class Proto10400203 : ProtoMessage
    {
        public int item_id;
        public int relive;
    }
    public class Proto10400204 : ProtoMessage { }
    public class Proto10400302 : ProtoMessage
    {
        public int team_pos;
        public int team_side;
    }
    public class Proto10400303 : ProtoMessage
    {
        public int add_hits;
    }
    /// <summary>
    /// Proto10400305 holds coord_x, coord_y, index and scene_id, all ints, in that order.
    /// </summary>
    public class Proto10400305 : ProtoMessage
    {
        public int coord_x;
        public int coord_y;
        public int index;
        public int scene_id;
    }
    public class Proto10400306 : ProtoMessage
    {
        public int page_index;
    }
    public class Proto10400307 : ProtoMessage
    {
        public int page_index;
    }
    public class Proto10400316 : ProtoMessage { }
    public class Proto10400318 : ProtoMessage
    {
        public int module_id;
    }
    public class Proto10400322 : ProtoMessage
    {
        public int page_index;
    }
    public class Proto10400324 : ProtoMessage
    {
        public long league_id;
    }
    /// <summary>
    /// Proto10400501 is Proto10400109 without arrive_tick, so step_list is field 1 and toward field
    /// 2.
    /// </summary>
    public class Proto10400501 : ProtoMessage
    {
        public List<ProtoCoord> step_list;
        public int toward;
    }
    public class Proto10400702 : ProtoMessage
    {
        public int scheme;
    }
    /// <summary>
    /// Proto10400704 puts scheme between index and skill_id, at position 2 of 3.
    /// </summary>
    public class Proto10400704 : ProtoMessage
    {
        public int index;
        public int scheme;
        public int skill_id;
    }
    public class Proto10400705 : ProtoMessage
    {
        public int scheme;
    }
    /// <summary>
    /// Proto10400707 declares index_1 and index_2 as two plain ints.
    /// </summary>
    public class Proto10400707 : ProtoMessage
    {
        public int index_1;
        public int index_2;
    }
    public class Proto10400708 : ProtoMessage { }
    public class Proto10400709 : ProtoMessage { }
    public class Proto10400710 : ProtoMessage { }
    public class Proto10400711 : ProtoMessage
    {
        public int skill_id;
    }
    public class Proto10400803 : ProtoMessage
    {
        public int pk_state;
    }
    /// <summary>
    /// Proto10400901 holds chapter 1, piece 2, script_sort 3.
    /// </summary>
    public class Proto10400901 : ProtoMessage
    {
        public int chapter;
        public int piece;
        public int script_sort;
    }
    public class Proto10400905 : ProtoMessage { }
    public class Proto10400906 : ProtoMessage
    {
        public int novice_step;
    }
    public class Proto10400908 : ProtoMessage
    {
        public int puppet;
    }
    public class Proto10400909 : ProtoMessage
    {
        public int piece;
    }
    public class Proto10400910 : ProtoMessage
    {
        public int index;
    }
    public class Proto10400912 : ProtoMessage
    {
        public int script_sort;
    }
    public class Proto10400914 : ProtoMessage
    {
        public int script_sort;
    }
    public class Proto10400916 : ProtoMessage
    {
        public int relive_mode;
    }
    public class Proto10400917 : ProtoMessage
    {
        public int relive_mode;
    }
    /// <summary>
    /// Proto10400919 holds cur_gold, inc_times and script_sort. Proto10400920 drops cur_gold, so
    /// inc_times moves from 2 to 1 and script_sort from 3 to 2.
    /// </summary>
    public class Proto10400919 : ProtoMessage
    {
        public int cur_gold;
        public int inc_times;
        public int script_sort;
    }
    public class Proto10400920 : ProtoMessage
    {
        public int inc_times;
        public int script_sort;
    }
    public class Proto10400930 : ProtoMessage
    {
        public int scene_id;
    }
    public class Proto10400931 : ProtoMessage { }
    public class Proto10400932 : ProtoMessage { }
    public class Proto10400933 : ProtoMessage
    {
        public int piece;
    }
    public class Proto10400934 : ProtoMessage
    {
        public int award_star;
        public int piece;
    }
    public class Proto10400937 : ProtoMessage
    {
        public long mover_id;
    }
    public class Proto10401101 : ProtoMessage
    {
        public int boss_sort;
        public int floor;
    }
    public class Proto10401203 : ProtoMessage { }
    /// <summary>
    /// Proto10401204 pairs a long attacker with an int is_close.
    /// </summary>
    public class Proto10401204 : ProtoMessage
    {
        public long attacker;
        public int is_close;
    }
    public class Proto10401206 : ProtoMessage
    {
        public long target_id;
        public int type;
    }
    public class Proto10401303 : ProtoMessage
    {
        public int is_fresh;
    }
    /// <summary>
    /// Proto10401305 has five fields with the long role_id at position 4 between pixel_y and
    /// scene_id.
    /// </summary>
    public class Proto10401305 : ProtoMessage
    {
        public int flag;
        public int pixel_x;
        public int pixel_y;
        public long role_id;
        public int scene_id;
    }
    public class Proto10401402 : ProtoMessage
    {
        public int sort;
    }
    public class Proto10401403 : ProtoMessage
    {
        public long ai_id;
    }
    public class Proto10401522 : ProtoMessage
    {
        public int type;
    }
    public class Proto10403004 : ProtoMessage { }
    /// <summary>
    /// Proto10600101 has twelve fields: eleven strings and one int, market, at position 5. tick is
    /// declared as a string, so any numeric value has to be formatted into it.
    /// </summary>
    public class Proto10600101 : ProtoMessage
    {
        public string account;
        public string agent;
        public string c_sid;
        public string mac;
        public int market;
        public string net_type;
        public string platform;
        public string server_flag;
        public string session;
        public string sys_model;
        public string sys_version;
        public string tick;
    }
    /// <summary>
    /// Proto10600102 mixes five strings and three ints. market is field 4 here but 5 in
    /// Proto10600101, because career sorts ahead of it.
    /// </summary>
    public class Proto10600102 : ProtoMessage
    {
        public string account;
        public string agent;
        public int career;
        public int market;
        public string name;
        public string platform;
        public string session;
        public int sex;
    }
    public class Proto10600104 : ProtoMessage { }
    public class Proto10600105 : ProtoMessage
    {
        public int sex;
    }
    /// <summary>
    /// Proto10700101 consists of three strings, with tick at 3 held as text as in Proto10600101.
    /// </summary>
    public class Proto10700101 : ProtoMessage
    {
        public string account;
        public string session;
        public string tick;
    }
    public class Proto11400001 : ProtoMessage
    {
        public string content;
    }
    /// <summary>
    /// Proto11400002 has six fields. The long roleID sits at 5 by case-insensitive sort, and C#
    /// names are case-sensitive, so code must spell it roleID.
    /// </summary>
    public class Proto11400002 : ProtoMessage
    {
        public int channel;
        public int goods_id;
        public int index;
        public int pack_type;
        public long roleID;
        public int type;
    }
    public class Proto11400004 : ProtoMessage
    {
        public int type;
    }
    public class Proto11400005 : ProtoMessage
    {
        public int type;
    }
    public class Proto11400007 : ProtoMessage
    {
        public int act_index;
    }
    /// <summary>
    /// Proto11400008 extends the single act_index of Proto11400007 with reward_index 2 and
    /// reward_num 3.
    /// </summary>
    public class Proto11400008 : ProtoMessage
    {
        public int act_index;
        public int reward_index;
        public int reward_num;
    }
    public class Proto11400009 : ProtoMessage
    {
        public int priority;
    }
    public class Proto11400010 : ProtoMessage
    {
        public int item_num;
    }
    public class Proto11400101 : ProtoMessage
    {
        public int pack_type;
    }
    /// <summary>
    /// Proto11400102 and Proto11400103 are identical: index 1, pack_type 2. Proto11400107 repeats
    /// the same pair once more.
    /// </summary>
    public class Proto11400102 : ProtoMessage
    {
        public int index;
        public int pack_type;
    }
    public class Proto11400103 : ProtoMessage
    {
        public int index;
        public int pack_type;
    }
    public class Proto11400104 : ProtoMessage
    {
        public int pack_type;
    }
    /// <summary>
    /// Proto11400105 and Proto11400111 share one layout: item_id 1, pkg_index 2, pkg_type 3.
    /// </summary>
    public class Proto11400105 : ProtoMessage
    {
        public int item_id;
        public int pkg_index;
        public int pkg_type;
    }
    /// <summary>
    /// Proto11400106 and Proto11400110 are identical: amount 1, index 2, pack_type 3.
    /// </summary>
    public class Proto11400106 : ProtoMessage
    {
        public int amount;
        public int index;
        public int pack_type;
    }
    public class Proto11400107 : ProtoMessage
    {
        public int index;
        public int pack_type;
    }
    public class Proto11400110 : ProtoMessage
    {
        public int amount;
        public int index;
        public int pack_type;
    }
    public class Proto11400111 : ProtoMessage
    {
        public int item_id;
        public int pkg_index;
        public int pkg_type;
    }
    public class Proto11400113 : ProtoMessage
    {
        public int index;
    }
    public class Proto11400114 : ProtoMessage
    {
        public int index;
    }
    public class Proto11400115 : ProtoMessage
    {
        public int item_index;
    }
    public class Proto11400116 : ProtoMessage
    {
        public int item_index;
    }
    public class Proto11400118 : ProtoMessage
    {
        public int draw_day;
    }
    /// <summary>
    /// Proto11400120 and Proto11400121 both pair an int index with a string name, which stays null
    /// until set.
    /// </summary>
    public class Proto11400120 : ProtoMessage
    {
        public int index;
        public string name;
    }
    public class Proto11400121 : ProtoMessage
    {
        public int index;
        public string name;
    }
    public class Proto11400132 : ProtoMessage
    {
        public int index;
    }
    /// <summary>
    /// goods_list reuses ProtoPairObj. Each entry is two ints, and nothing in the type prevents
    /// repeated obj_id values.
    /// </summary>
    public class Proto11400134 : ProtoMessage
    {
        public List<ProtoPairObj> goods_list;
    }
    /// <summary>
    /// Proto11400150 holds four ints in alphabetical order: gold, money_type, never_confirm,
    /// recogn.
    /// </summary>
    public class Proto11400150 : ProtoMessage
    {
        public int gold;
        public int money_type;
        public int never_confirm;
        public int recogn;
    }
    public class Proto11400151 : ProtoMessage { }
    /// <summary>
    /// Proto11400152 holds a List&lt;ProtoItem&gt; and a single ProtoMoney. Each ProtoItem can in
    /// turn hold a ProtoEquip, so one entry may carry a deep tree.
    /// </summary>
    public class Proto11400152 : ProtoMessage
    {
        public List<ProtoItem> item_list;
        public ProtoMoney money;
    }
    public class Proto11400153 : ProtoMessage
    {
        public int index;
    }
    public class Proto11400301 : ProtoMessage { }
    public class Proto11400302 : ProtoMessage
    {
        public long mail_id;
    }
    public class Proto11400304 : ProtoMessage
    {
        public long mail_id;
    }
    /// <summary>
    /// Proto11400306 puts the List&lt;long&gt; del_list first and the int del_type second.
    /// </summary>
    public class Proto11400306 : ProtoMessage
    {
        public List<long> del_list;
        public int del_type;
    }
    /// <summary>
    /// Proto11400307 has six fields. attach_list (List&lt;MailAttach&gt;) is 1, mail_content 2,
    /// mail_copper 3, mail_gold 4, mail_title 5 and receiver_name 6. The three strings and the list
    /// are null until assigned.
    /// </summary>
    public class Proto11400307 : ProtoMessage
    {
        public List<MailAttach> attach_list;
        public string mail_content;
        public int mail_copper;
        public int mail_gold;
        public string mail_title;
        public string receiver_name;
    }
    public class Proto11400326 : ProtoMessage
    {
        public int task_id;
    }
    public class Proto11400327 : ProtoMessage
    {
        public int task_id;
    }
    /// <summary>
    /// Proto11400328 puts is_double before task_id, so task_id is 2 here while it is 1 in its
    /// neighbours.
    /// </summary>
    public class Proto11400328 : ProtoMessage
    {
        public int is_double;
        public int task_id;
    }
    public class Proto11400329 : ProtoMessage
    {
        public int npc_id;
    }
    public class Proto11400330 : ProtoMessage
    {
        public int task_id;
    }
    public class Proto11400331 : ProtoMessage
    {
        public int task_id;
    }
    public class Proto11400332 : ProtoMessage
    {
        public string role_name;
    }
    public class Proto11400334 : ProtoMessage
    {
        public int step;
    }
    public class Proto11400337 : ProtoMessage { }
    public class Proto11400339 : ProtoMessage
    {
        public int type;
    }
    public class Proto11400345 : ProtoMessage
    {
        public int task_id;
    }
    public class Proto11400349 : ProtoMessage { }
    public class Proto11400354 : ProtoMessage { }
    public class Proto11400356 : ProtoMessage { }
    public class Proto11400357 : ProtoMessage
    {
        public int index;
    }
    public class Proto11400358 : ProtoMessage
    {
        public int index;
        public int type;
    }
    public class Proto11400402 : ProtoMessage
    {
        public int auto_buy;
    }
    public class Proto11400405 : ProtoMessage
    {
        public int mount_type;
    }
    public class Proto11400409 : ProtoMessage
    {
        public int id;
    }
    /// <summary>
    /// pck_index is a List&lt;int&gt;, so a single message can name any number of indices,
    /// including none.
    /// </summary>
    public class Proto11400411 : ProtoMessage
    {
        public List<int> pck_index;
    }
    public class Proto11400412 : ProtoMessage
    {
        public int item_index;
    }
    public class Proto11400413 : ProtoMessage
    {
        public int part;
    }
    public class Proto11400501 : ProtoMessage
    {
        public long beast_id;
    }
    /// <summary>
    /// Proto11400503 adds a string beast_name after the long beast_id used by its neighbours.
    /// </summary>
    public class Proto11400503 : ProtoMessage
    {
        public long beast_id;
        public string beast_name;
    }
    /// <summary>
    /// Proto11400504 pairs a long beast_id with an int item_id.
    /// </summary>
    public class Proto11400504 : ProtoMessage
    {
        public long beast_id;
        public int item_id;
    }
    public class Proto11400505 : ProtoMessage
    {
        public long beast_id;
    }
    public class Proto11400506 : ProtoMessage
    {
        public long beast_id;
    }
    /// <summary>
    /// Proto11400507 declares auto_buy first, so beast_id is field 2 here and not 1.
    /// </summary>
    public class Proto11400507 : ProtoMessage
    {
        public int auto_buy;
        public long beast_id;
    }
    public class Proto11400508 : ProtoMessage
    {
        public long beast_id;
    }
    /// <summary>
    /// Proto11400509 puts the long beast_id between two ints, action and skill_id.
    /// </summary>
    public class Proto11400509 : ProtoMessage
    {
        public int action;
        public long beast_id;
        public int skill_id;
    }
    public class Proto11400510 : ProtoMessage
    {
        public int acton;
    }
    public class Proto11400511 : ProtoMessage
    {
        public int skill_index;
    }
    /// <summary>
    /// material_id is a List&lt;int&gt;, while skill_book_id is a single int. Proto51400510
    /// declares skill_book_id as a List&lt;int&gt; instead.
    /// </summary>
    public class Proto11400512 : ProtoMessage
    {
        public List<int> material_id;
        public int skill_book_id;
    }
    public class Proto11400516 : ProtoMessage { }
    public class Proto11400519 : ProtoMessage
    {
        public long beast_id;
    }
    /// <summary>
    /// Proto11400520 holds auto_buy (int, 1), beast_id (long, 2) and soul_type (int, 3).
    /// </summary>
    public class Proto11400520 : ProtoMessage
    {
        public int auto_buy;
        public long beast_id;
        public int soul_type;
    }
    /// <summary>
    /// Proto11400521 has two longs, main_beast and sub_beast, after the int combine_flag.
    /// </summary>
    public class Proto11400521 : ProtoMessage
    {
        public int combine_flag;
        public long main_beast;
        public long sub_beast;
    }
    /// <summary>
    /// Proto11400522, Proto11400523 and Proto11400524 use a long named beast, not beast_id. In
    /// 11400522 it sits at position 2, between amount and type.
    /// </summary>
    public class Proto11400522 : ProtoMessage
    {
        public int amount;
        public long beast;
        public int type;
    }
    public class Proto11400523 : ProtoMessage
    {
        public int action;
        public long beast;
    }
    public class Proto11400524 : ProtoMessage
    {
        public long beast;
    }
    public class Proto11400600 : ProtoMessage
    {
        public int item_id;
        public int pkg_index;
        public int pkg_type;
    }
    /// <summary>
    /// Proto11400601 holds six ints: is_force_buy 1, is_onekey 2, item_id 3, pkg_index 4, pkg_type
    /// 5, use_perfect 6.
    /// </summary>
    public class Proto11400601 : ProtoMessage
    {
        public int is_force_buy;
        public int is_onekey;
        public int item_id;
        public int pkg_index;
        public int pkg_type;
        public int use_perfect;
    }
    /// <summary>
    /// Proto11400602 and Proto11400622 are identical four-int layouts: is_force_buy, item_id,
    /// pkg_index, pkg_type.
    /// </summary>
    public class Proto11400602 : ProtoMessage
    {
        public int is_force_buy;
        public int item_id;
        public int pkg_index;
        public int pkg_type;
    }
    /// <summary>
    /// Proto11400603 swaps item_id for martial_id but keeps pkg_index and pkg_type at 2 and 3.
    /// </summary>
    public class Proto11400603 : ProtoMessage
    {
        public int martial_id;
        public int pkg_index;
        public int pkg_type;
    }
    public class Proto11400604 : ProtoMessage { }
    public class Proto11400605 : ProtoMessage { }
    public class Proto11400607 : ProtoMessage { }
    public class Proto11400609 : ProtoMessage { }
    public class Proto11400610 : ProtoMessage { }
    public class Proto11400611 : ProtoMessage { }
    public class Proto11400612 : ProtoMessage { }
    public class Proto11400613 : ProtoMessage { }
    public class Proto11400614 : ProtoMessage
    {
        public int index;
    }
    public class Proto11400615 : ProtoMessage { }
    /// <summary>
    /// Proto11400616 holds two ProtoPackageItem references, des_item at 2 and src_item at 4, around
    /// the int operate. Both are null until built.
    /// </summary>
    public class Proto11400616 : ProtoMessage
    {
        public int auto_buy;
        public ProtoPackageItem des_item;
        public int operate;
        public ProtoPackageItem src_item;
    }
    /// <summary>
    /// Proto11400617 has nine ints. des_bind_status is first and src_bind_status last, at 9;
    /// jewel_des_id is 6 and jewel_src_id 7.
    /// </summary>
    public class Proto11400617 : ProtoMessage
    {
        public int des_bind_status;
        public int equip_id;
        public int equip_index;
        public int equip_type;
        public int is_special_hole;
        public int jewel_des_id;
        public int jewel_src_id;
        public int operate;
        public int src_bind_status;
    }
    /// <summary>
    /// Proto11400618 puts a List&lt;ProtoPackageItem&gt; between two ints, color and level.
    /// </summary>
    public class Proto11400618 : ProtoMessage
    {
        public int color;
        public List<ProtoPackageItem> item_list;
        public int level;
    }
    /// <summary>
    /// Proto11400619 has seven fields: is_auto_buy 1, is_batch 2, is_special 3, item_id 4,
    /// item_index 5, item_type 6, lock_list (List&lt;int&gt;) 7.
    /// </summary>
    public class Proto11400619 : ProtoMessage
    {
        public int is_auto_buy;
        public int is_batch;
        public int is_special;
        public int item_id;
        public int item_index;
        public int item_type;
        public List<int> lock_list;
    }
    /// <summary>
    /// Proto11400620 keeps is_batch, item_id, item_index and item_type but drops the rest. For
    /// example, item_id is 2 here and 4 in Proto11400619.
    /// </summary>
    public class Proto11400620 : ProtoMessage
    {
        public int is_batch;
        public int item_id;
        public int item_index;
        public int item_type;
    }
    /// <summary>
    /// Proto11400621 places lock_list at 5 and select_index at 6, after the same item_id,
    /// item_index and item_type trio at 2 to 4.
    /// </summary>
    public class Proto11400621 : ProtoMessage
    {
        public int is_select;
        public int item_id;
        public int item_index;
        public int item_type;
        public List<int> lock_list;
        public int select_index;
    }
    public class Proto11400622 : ProtoMessage
    {
        public int is_force_buy;
        public int item_id;
        public int pkg_index;
        public int pkg_type;
    }
    /// <summary>
    /// Proto11400623 holds two List&lt;ProtoItem&gt; fields, pack_item_list at 1 and
    /// puton_item_list at 2.
    /// </summary>
    public class Proto11400623 : ProtoMessage
    {
        public List<ProtoItem> pack_item_list;
        public List<ProtoItem> puton_item_list;
    }
    public class Proto11400650 : ProtoMessage { }
    public class Proto11400651 : ProtoMessage
    {
        public int fashion_part;
    }
    /// <summary>
    /// Proto11400652 pairs fashion_id with pkg_type. Proto11400653 and Proto11400655 are identical
    /// pkg_index and pkg_type pairs.
    /// </summary>
    public class Proto11400652 : ProtoMessage
    {
        public int fashion_id;
        public int pkg_type;
    }
    public class Proto11400653 : ProtoMessage
    {
        public int pkg_index;
        public int pkg_type;
    }
    public class Proto11400654 : ProtoMessage { }
    public class Proto11400655 : ProtoMessage
    {
        public int pkg_index;
        public int pkg_type;
    }
    public class Proto11400656 : ProtoMessage
    {
        public int fashion_id;
    }
    public class Proto11400657 : ProtoMessage { }
    public class Proto11400658 : ProtoMessage { }
    public class Proto11400702 : ProtoMessage
    {
        public int label_id;
    }
    public class Proto11400703 : ProtoMessage
    {
        public int label_id;
    }
    public class Proto11400704 : ProtoMessage
    {
        public int label_id;
    }
    public class Proto11400803 : ProtoMessage
    {
        public int vip_type;
    }
    public class Proto11400806 : ProtoMessage
    {
        /// <summary>
        /// fashion_item_id is a List&lt;int&gt;, so one message can carry several values.
        /// </summary>
        public List<int> fashion_item_id;
    }
    public class Proto11400903 : ProtoMessage { }
    public class Proto11400904 : ProtoMessage { }
    public class Proto11400910 : ProtoMessage
    {
        public int item_index;
        public int opt;
    }
    /// <summary>
    /// Proto11401002 wraps a ProtoHookDetail, which holds five ints and three List&lt;int&gt;
    /// fields. Proto51401003 wraps the same type.
    /// </summary>
    public class Proto11401002 : ProtoMessage
    {
        public ProtoHookDetail hook;
    }
    /// <summary>
    /// Proto11401004 wraps a ProtoSysSetting of twenty-two ints. Proto51401001 carries the same
    /// nested type.
    /// </summary>
    public class Proto11401004 : ProtoMessage
    {
        public ProtoSysSetting setting;
    }
    public class Proto11401102 : ProtoMessage
    {
        public int sub_id;
        public int type;
    }
    public class Proto11401202 : ProtoMessage
    {
        public int script_sort;
    }
    public class Proto11401402 : ProtoMessage { }
    /// <summary>
    /// Proto11401412 extends Proto11401413's restore_type with activity_id at position 1, so
    /// restore_type moves to 2.
    /// </summary>
    public class Proto11401412 : ProtoMessage
    {
        public int activity_id;
        public int restore_type;
    }
    public class Proto11401413 : ProtoMessage
    {
        public int restore_type;
    }
    public class Proto11401414 : ProtoMessage
    {
        public string code;
    }
    public class Proto11401431 : ProtoMessage { }
    public class Proto11401452 : ProtoMessage
    {
        public int level;
    }
    public class Proto11401461 : ProtoMessage
    {
        public int id;
    }
    public class Proto11401501 : ProtoMessage
    {
        public int bowl_type;
    }
    /// <summary>
    /// Proto11401503 holds an int bowl_x followed by two List&lt;int&gt; fields, catch_index_list
    /// and lost_index_list, which have no length relation enforced between them.
    /// </summary>
    public class Proto11401503 : ProtoMessage
    {
        public int bowl_x;
        public List<int> catch_index_list;
        public List<int> lost_index_list;
    }
    public class Proto11401505 : ProtoMessage
    {
        public int force_exit;
    }
    public class Proto11401512 : ProtoMessage
    {
        public int pet_pos_idx;
        public int requst_point;
    }
    public class Proto11401514 : ProtoMessage
    {
        public int request_type;
    }
    public class Proto11401601 : ProtoMessage
    {
        public int shop_type;
    }
    /// <summary>
    /// Proto11401602 holds five ints: buy_amount 1, is_force_buy 2, item_id 3, pay_type 4,
    /// shop_type 5.
    /// </summary>
    public class Proto11401602 : ProtoMessage
    {
        public int buy_amount;
        public int is_force_buy;
        public int item_id;
        public int pay_type;
        public int shop_type;
    }
    public class Proto11401703 : ProtoMessage { }
    public class Proto11401705 : ProtoMessage
    {
        public int type;
    }
    public class Proto11401706 : ProtoMessage { }
    public class Proto11401708 : ProtoMessage { }
    public class Proto11401709 : ProtoMessage { }
    public class Proto11401752 : ProtoMessage { }
    public class Proto11401804 : ProtoMessage
    {
        public int index;
    }
    public class Proto11401805 : ProtoMessage { }
    public class Proto11401820 : ProtoMessage { }
    public class Proto11401821 : ProtoMessage
    {
        public int index;
    }
    public class Proto11401823 : ProtoMessage { }
    /// <summary>
    /// Proto11401902 adds auto_buy before wing_id, so wing_id is 2 here and 1 in Proto11401903.
    /// </summary>
    public class Proto11401902 : ProtoMessage
    {
        public int auto_buy;
        public int wing_id;
    }
    public class Proto11401903 : ProtoMessage
    {
        public int wing_id;
    }
    /// <summary>
    /// Proto11402001 leads with a long attacker, then two ints, left_or_right and stake.
    /// </summary>
    public class Proto11402001 : ProtoMessage
    {
        public long attacker;
        public int left_or_right;
        public int stake;
    }
    public class Proto11402101 : ProtoMessage
    {
        public int activity_id;
    }
    public class Proto11402102 : ProtoMessage
    {
        public int activity_id;
        public int type;
    }
    public class Proto11402103 : ProtoMessage
    {
        public int activity_id;
        public int buy_type;
    }
    public class Proto11402104 : ProtoMessage
    {
        public int activity_id;
        public int draw_times;
    }
    public class Proto11402201 : ProtoMessage
    {
        public int type;
    }
    public class Proto11402202 : ProtoMessage
    {
        public int type;
    }
    public class Proto11402204 : ProtoMessage
    {
        public int nimbus_num;
    }
    /// <summary>
    /// Proto11402303 pairs an int amount with a long role_id at position 2.
    /// </summary>
    public class Proto11402303 : ProtoMessage
    {
        public int amount;
        public long role_id;
    }
    public class Proto11402401 : ProtoMessage
    {
        public long role_id;
    }
    /// <summary>
    /// Proto11402402 matches Proto10100309's respone_type at 1, but here role_id is a single long,
    /// not a List&lt;long&gt;.
    /// </summary>
    public class Proto11402402 : ProtoMessage
    {
        public int respone_type;
        public long role_id;
    }
    /// <summary>
    /// Proto11402403 and Proto11402404 share one three-int layout: item_amount, item_id,
    /// pack_index.
    /// </summary>
    public class Proto11402403 : ProtoMessage
    {
        public int item_amount;
        public int item_id;
        public int pack_index;
    }
    public class Proto11402404 : ProtoMessage
    {
        public int item_amount;
        public int item_id;
        public int pack_index;
    }
    public class Proto11402502 : ProtoMessage
    {
        public int magicweapon_id;
    }
    /// <summary>
    /// Proto11402503 and Proto11402504 are identical: a bool auto_buy then an int mw_id. A fresh
    /// instance reads false for auto_buy.
    /// </summary>
    public class Proto11402503 : ProtoMessage
    {
        public bool auto_buy;
        public int mw_id;
    }
    public class Proto11402504 : ProtoMessage
    {
        public bool auto_buy;
        public int mw_id;
    }
    /// <summary>
    /// Proto11402505 puts mw_id first and the bool put_on second, the reverse of the auto_buy pair
    /// above.
    /// </summary>
    public class Proto11402505 : ProtoMessage
    {
        public int mw_id;
        public bool put_on;
    }
    public class Proto11402705 : ProtoMessage
    {
        public int item_id;
    }
    public class Proto11402902 : ProtoMessage
    {
        public int index;
    }
    public class Proto11402904 : ProtoMessage { }
    public class Proto11402905 : ProtoMessage
    {
        public int index;
    }
    public class Proto11402906 : ProtoMessage
    {
        public int index;
    }
    public class Proto11403003 : ProtoMessage { }
    /// <summary>
    /// Proto11499999 holds a string cmd_name followed by three ints, param1 to param3 at positions
    /// 2 to 4.
    /// </summary>
    public class Proto11499999 : ProtoMessage
    {
        public string cmd_name;
        public int param1;
        public int param2;
        public int param3;
    }
    /// <summary>
    /// Proto50100012 holds shop_set (List&lt;ProtoShopItem&gt;) and shop_type. Proto51401601 holds
    /// the same two types under the name item_list, and Proto50101606 under item_list and type.
    /// </summary>
    public class Proto50100012 : ProtoMessage
    {
        public List<ProtoShopItem> shop_set;
        public int shop_type;
    }
    /// <summary>
    /// Proto50100021 nests lists two deep: mall_list holds ProtoMallList entries, and each of those
    /// holds its own List&lt;ProtoMallItem&gt;.
    /// </summary>
    public class Proto50100021 : ProtoMessage
    {
        public int activity_active;
        public int activity_time;
        public List<ProtoMallList> mall_list;
    }
    /// <summary>
    /// Proto50100024 carries one ProtoMallItem, not a list, followed by shop_type.
    /// </summary>
    public class Proto50100024 : ProtoMessage
    {
        public ProtoMallItem shop_item;
        public int shop_type;
    }
    public class Proto50100025 : ProtoMessage { }
    /// <summary>
    /// Proto50100031 has nineteen fields. The long beast_id is 4, the string beast_name 6 and
    /// skill_set (List&lt;ProtoBeastSkill&gt;) 17. The soul and value pairs for earth, life and sky
    /// fall at 9–10, 13–14 and 18–19.
    /// </summary>
    public class Proto50100031 : ProtoMessage
    {
        public int ability;
        public int attack;
        public int beast_force;
        public long beast_id;
        public int beast_level;
        public string beast_name;
        public int beast_sort;
        public int crit;
        public int earth_soul;
        public int earth_value;
        public int growth;
        public int hit;
        public int life_soul;
        public int life_value;
        public int mount_grade;
        public int mount_shape;
        public List<ProtoBeastSkill> skill_set;
        public int sky_soul;
        public int sky_value;
    }
    public class Proto50100032 : ProtoMessage { }
    public class Proto50100101 : ProtoMessage
    {
        public string server_flag;
    }
    /// <summary>
    /// Proto50100150 holds a List&lt;ProtoFriendInfo&gt;, each entry carrying sixteen fields,
    /// followed by the int friend_type.
    /// </summary>
    public class Proto50100150 : ProtoMessage
    {
        public List<ProtoFriendInfo> friend_list;
        public int friend_type;
    }
    /// <summary>
    /// Proto50100151 puts a List&lt;long&gt; role_id between des_friend_type and src_friend_type.
    /// It is the reply-side counterpart in shape of Proto10100152 but with one more int.
    /// </summary>
    public class Proto50100151 : ProtoMessage
    {
        public int des_friend_type;
        public List<long> role_id;
        public int src_friend_type;
    }
    /// <summary>
    /// Proto50100153 and Proto50100155 both carry exactly one ProtoFriendInfo named friend_info.
    /// </summary>
    public class Proto50100153 : ProtoMessage
    {
        public ProtoFriendInfo friend_info;
    }
    public class Proto50100154 : ProtoMessage
    {
        public List<ProtoFriendInfo> friend_list;
    }
    public class Proto50100155 : ProtoMessage
    {
        public ProtoFriendInfo friend_info;
    }
    /// <summary>
    /// Proto50100156 has thirty-two fields. It has three lists (equip_list of ProtoItem at 9,
    /// skill_list of ProtoSkill at 26, suit_info of ProtoSuit at 27), two longs (league_id 16,
    /// role_id 23) and two strings (league_name 17, role_name 24).
    /// </summary>
    public class Proto50100156 : ProtoMessage
    {
        public int attack_lower;
        public int attack_upper;
        public int career;
        public int clothes;
        public int crit;
        public int defence_lower;
        public int defence_upper;
        public int dodge;
        public List<ProtoItem> equip_list;
        public int equip_refine_view_index;
        public int fashion_clothes;
        public int fashion_weapon;
        public int fight_force;
        public int hit;
        public int killing_value;
        public long league_id;
        public string league_name;
        public int level;
        public int lucky;
        public int max_blood;
        public int mw_id;
        public int mw_rank_lvl;
        public long role_id;
        public string role_name;
        public int sex;
        public List<ProtoSkill> skill_list;
        public List<ProtoSuit> suit_info;
        public int top_wing_id;
        public int top_wing_level;
        public int toughness;
        public int vip_status;
        public int weapon;
    }
    public class Proto50100157 : ProtoMessage
    {
        public int pixel_x;
        public int pixel_y;
        public int scene_id;
    }
    public class Proto50100163 : ProtoMessage { }
    public class Proto50100201 : ProtoMessage
    {
        public List<ProtoActivityInfo> activity_info_list;
    }
    public class Proto50100202 : ProtoMessage
    {
        public ProtoActivityInfo activity_info;
    }
    public class Proto50100203 : ProtoMessage
    {
        public int activity_id;
    }
    /// <summary>
    /// role_list holds ProtoTeamer entries, each with a long role_id and six other fields.
    /// </summary>
    public class Proto50100403 : ProtoMessage
    {
        public List<ProtoTeamer> role_list;
    }
    public class Proto50100404 : ProtoMessage { }
    public class Proto50100408 : ProtoMessage
    {
        public List<long> role_id;
    }
    /// <summary>
    /// replacement_role_list holds ProtoRpmRoleInfo entries, each with a long role_id at position
    /// 4.
    /// </summary>
    public class Proto50100416 : ProtoMessage
    {
        public List<ProtoRpmRoleInfo> replacement_role_list;
    }
    /// <summary>
    /// Proto50100501 has six fields. market_set (List&lt;ProtoMarketItem&gt;) sits at 2, between
    /// main_type and page_index, and total_page is last at 6.
    /// </summary>
    public class Proto50100501 : ProtoMessage
    {
        public int main_type;
        public List<ProtoMarketItem> market_set;
        public int page_index;
        public int sort_type;
        public int sub_type;
        public int total_page;
    }
    /// <summary>
    /// Proto50100504 follows a paging pattern: a list at 1, page_index at 2, total_page at 3.
    /// Proto50100601, Proto50100614 and Proto50100633 use the same order with other list types.
    /// </summary>
    public class Proto50100504 : ProtoMessage
    {
        public List<ProtoMarketItem> onsell_set;
        public int page_index;
        public int total_page;
    }
    public class Proto50100507 : ProtoMessage
    {
        public int fee_per;
        public int last_copper;
        public int last_gold;
    }
    /// <summary>
    /// Proto50100601 and Proto50100633 are identical: List&lt;ProtoLeagueItem&gt; league_set,
    /// page_index, total_page.
    /// </summary>
    public class Proto50100601 : ProtoMessage
    {
        public List<ProtoLeagueItem> league_set;
        public int page_index;
        public int total_page;
    }
    /// <summary>
    /// Proto50100606 has thirteen fields. The long league_index is 5, and three strings sit at 3
    /// (leader_name), 6 (league_intro) and 8 (league_name).
    /// </summary>
    public class Proto50100606 : ProtoMessage
    {
        public int have_salary;
        public int is_lstore;
        public string leader_name;
        public int league_count;
        public long league_index;
        public string league_intro;
        public int league_lvl;
        public string league_name;
        public int league_pos;
        public int league_rank;
        public int league_resource;
        public int left_recruit_time;
        public int total_resource;
    }
    public class Proto50100614 : ProtoMessage
    {
        public List<ProtoLeagueMember> member_set;
        public int page_index;
        public int total_page;
    }
    /// <summary>
    /// Proto50100615 breaks the paging pattern. apply_set is 2, with accept_force and auto_flag
    /// around it, so page_index is 4 and total_page 5.
    /// </summary>
    public class Proto50100615 : ProtoMessage
    {
        public int accept_force;
        public List<ProtoLeagueApply> apply_set;
        public int auto_flag;
        public int page_index;
        public int total_page;
    }
    /// <summary>
    /// Proto50100621 names its page field cur_page instead of page_index, with log_set at 2 and
    /// total_page at 3.
    /// </summary>
    public class Proto50100621 : ProtoMessage
    {
        public int cur_page;
        public List<ProtoLeagueLog> log_set;
        public int total_page;
    }
    public class Proto50100622 : ProtoMessage
    {
        public int league_flag;
    }
    /// <summary>
    /// shop_set here is a List&lt;ProtoLeagueShop&gt;, a different element type from the
    /// List&lt;ProtoShopItem&gt; shop_set of Proto50100012.
    /// </summary>
    public class Proto50100624 : ProtoMessage
    {
        public int cur_contri;
        public List<ProtoLeagueShop> shop_set;
        public int shop_type;
    }
    public class Proto50100626 : ProtoMessage
    {
        public int copper;
        public int gold;
        public int total_copper;
        public int total_gold;
    }
    /// <summary>
    /// Proto50100627 carries cur_contri and a List&lt;ProtoBeastSkill&gt;, the same element type
    /// used by Proto50100031 and Proto51400501.
    /// </summary>
    public class Proto50100627 : ProtoMessage
    {
        public int cur_contri;
        public List<ProtoBeastSkill> skill_set;
    }
    public class Proto50100628 : ProtoMessage
    {
        public int cur_contri;
        public int skill_id;
        public int skill_level;
    }
    public class Proto50100633 : ProtoMessage
    {
        public List<ProtoLeagueItem> league_set;
        public int page_index;
        public int total_page;
    }
    public class Proto50100641 : ProtoMessage
    {
        public int open_mode;
        public int open_state;
    }
    public class Proto50100644 : ProtoMessage
    {
        public List<ProtoLWarItem> role_set;
    }
    public class Proto50100645 : ProtoMessage
    {
        public long car_id;
    }
    public class Proto50100646 : ProtoMessage
    {
        public int left_times;
    }
    public class Proto50100648 : ProtoMessage
    {
        public int same_flag;
    }
    /// <summary>
    /// Proto50100701 uses ProtoRankRecord twice: once as the single my_rank_record at 2 and once as
    /// the element type of rank_record_list at 3.
    /// </summary>
    public class Proto50100701 : ProtoMessage
    {
        public int data_type;
        public ProtoRankRecord my_rank_record;
        public List<ProtoRankRecord> rank_record_list;
        public int rank_type;
    }
    /// <summary>
    /// Proto50100702 has fourteen fields, all int except the long role_id at 9.
    /// </summary>
    public class Proto50100702 : ProtoMessage
    {
        public int career;
        public int clothes;
        public int equip_refine_view_index;
        public int fashion_clothes;
        public int fashion_weapon;
        public int mounter;
        public int pet_sort;
        public int rank_type;
        public long role_id;
        public int sex;
        public int top_wing_id;
        public int top_wing_level;
        public int weapon;
        public int weapon_refine_lvl;
    }
    /// <summary>
    /// Proto50100801 leads with item_list (List&lt;ProtoItem&gt;) and follows with four ints;
    /// total_times is 5.
    /// </summary>
    public class Proto50100801 : ProtoMessage
    {
        public List<ProtoItem> item_list;
        public int leader_type;
        public int left_times;
        public int pack_size;
        public int total_times;
    }
    public class Proto50100802 : ProtoMessage
    {
        public List<ProtoLeagueStoreApply> apply_list;
    }
    public class Proto50100805 : ProtoMessage
    {
        public int left_times;
    }
    public class Proto50100807 : ProtoMessage
    {
        public List<ProtoLeagueStoreApplyHis> record_list;
    }
    public class Proto50100901 : ProtoMessage
    {
        public string content;
        public string title;
        public int type;
    }
    public class Proto50100902 : ProtoMessage
    {
        public List<ProtoCustomerSVCRecord> record_list;
    }
    public class Proto50100903 : ProtoMessage { }
    public class Proto50100906 : ProtoMessage { }
    /// <summary>
    /// Proto50101001 has eleven fields with two lists at 2 (area_record) and 3 (area_role).
    /// left_times is 7 and sex is 11.
    /// </summary>
    public class Proto50101001 : ProtoMessage
    {
        public int anima;
        public List<ProtoAreaRecord> area_record;
        public List<ProtoAreaRole> area_role;
        public int force;
        public int have_reward;
        public int left_cool_time;
        public int left_times;
        public int money;
        public int next_time;
        public int rank;
        public int sex;
    }
    public class Proto50101002 : ProtoMessage
    {
        public int add_anima;
        public int add_copper;
        public int last_rank;
    }
    public class Proto50101004 : ProtoMessage
    {
        public int left_times;
    }
    /// <summary>
    /// money is a ProtoMoney of four ints (bind_copper, bind_gold, copper, gold), null until built.
    /// </summary>
    public class Proto50101006 : ProtoMessage
    {
        public ProtoMoney money;
    }
    /// <summary>
    /// extra_awarder is a ProtoRechargeExtraAwarder, which itself nests a ProtoRoleShape, so this
    /// message reaches three levels.
    /// </summary>
    public class Proto50101101 : ProtoMessage
    {
        public ProtoRechargeExtraAwarder extra_awarder;
        public List<ProtoRechargeRank> rank_list;
    }
    /// <summary>
    /// Proto50101201 has fifteen fields. best_role_name at 3 is the string; the other fourteen are
    /// ints, with team_script last at 15.
    /// </summary>
    public class Proto50101201 : ProtoMessage
    {
        public int best_difficuty;
        public int best_pass_time;
        public string best_role_name;
        public int current_difficuty;
        public int current_pass_time;
        public int current_rank_pos;
        public int current_script_type;
        public int has_award;
        public int history_difficuty;
        public int history_pass_time;
        public int history_rank_pos;
        public int last_difficuty;
        public int last_pass_time;
        public int last_rank;
        public int team_script;
    }
    public class Proto50101202 : ProtoMessage
    {
        public List<ProtoSevenRankItem> rank_list;
        public int team_script;
    }
    public class Proto50101301 : ProtoMessage
    {
        public int left_activity_tick;
        public List<ProtoPanicItem> shop_list;
    }
    /// <summary>
    /// Proto50101401 pairs a long partner_id with a string partnet_name. The spelling differs from
    /// partner_name in Proto50101407, and C# treats them as different identifiers.
    /// </summary>
    public class Proto50101401 : ProtoMessage
    {
        public long partner_id;
        public string partnet_name;
    }
    /// <summary>
    /// Proto50101407 has thirteen fields. partner_id (long) is 11, partner_name (string) 12 and
    /// wedding_tick (long) 13; everything before them is int.
    /// </summary>
    public class Proto50101407 : ProtoMessage
    {
        public int buy_time_cost;
        public int intimacy;
        public int keepsake_id;
        public int keepsake_level;
        public int keepsake_progress;
        public int label_id;
        public int left_buy_time;
        public int left_day_times;
        public int left_script_times;
        public int partner_career;
        public long partner_id;
        public string partner_name;
        public long wedding_tick;
    }
    /// <summary>
    /// Proto50101409 declares times as a long but total_times as an int. Assigning times into an
    /// int needs an explicit cast.
    /// </summary>
    public class Proto50101409 : ProtoMessage
    {
        public long times;
        public int total_times;
        public List<ProtoWeddingDetail> wedding_info;
    }
    /// <summary>
    /// Proto50101411 is four parallel lists: List&lt;int&gt; level, List&lt;string&gt; name,
    /// List&lt;long&gt; role_id, List&lt;string&gt; wishes. The class does not tie their lengths
    /// together, so reading entry i from each assumes every list has at least i+1 entries.
    /// </summary>
    public class Proto50101411 : ProtoMessage
    {
        public List<int> level;
        public List<string> name;
        public List<long> role_id;
        public List<string> wishes;
    }
    /// <summary>
    /// Proto50101501 has eleven fields. The long leader_id is 5, the string team_name 10 and
    /// teamer_info (List&lt;ProtoRoleInfo&gt;) 11.
    /// </summary>
    public class Proto50101501 : ProtoMessage
    {
        public int apply_amount;
        public int is_create;
        public int is_signup;
        public int knockout_tick;
        public long leader_id;
        public int left_signup_tick;
        public int promot_tick;
        public int team_force;
        public int team_icon;
        public string team_name;
        public List<ProtoRoleInfo> teamer_info;
    }
    /// <summary>
    /// Proto50101503 and Proto50101509 are identical single List&lt;ProtoTravelTeam&gt; messages.
    /// </summary>
    public class Proto50101503 : ProtoMessage
    {
        public List<ProtoTravelTeam> team_list;
    }
    public class Proto50101505 : ProtoMessage
    {
        public List<ProtoTeamer> teamer_list;
    }
    public class Proto50101509 : ProtoMessage
    {
        public List<ProtoTravelTeam> team_list;
    }
    /// <summary>
    /// Proto50101510 has six fields: server_name 1, team_force 2, team_icon 3, team_id (long) 4,
    /// team_name 5, teamer_list 6. Proto80101508 also uses it as a nested type for attack_team and
    /// self_team.
    /// </summary>
    public class Proto50101510 : ProtoMessage
    {
        public string server_name;
        public int team_force;
        public int team_icon;
        public long team_id;
        public string team_name;
        public List<ProtoTeamer> teamer_list;
    }
    /// <summary>
    /// Proto50101516 declares its four List&lt;ProtoPromotTeam&gt; fields in text order team16,
    /// team2, team4, team8. Counting in declaration order, team16 is field 3 and team2 field 4.
    /// win_team at 8 is a single ProtoPromotTeam.
    /// </summary>
    public class Proto50101516 : ProtoMessage
    {
        public int is_fighting;
        public int promot_turns;
        public List<ProtoPromotTeam> team16;
        public List<ProtoPromotTeam> team2;
        public List<ProtoPromotTeam> team4;
        public List<ProtoPromotTeam> team8;
        public int turns_start_tick;
        public ProtoPromotTeam win_team;
    }
    public class Proto50101518 : ProtoMessage
    {
        public List<ProtoTravelPeakBet> bet_list;
    }
    /// <summary>
    /// Proto50101519 holds two ProtoTravelTeam references, left_team at 2 and right_team at 4, then
    /// a long win_team_id at 5 and a List&lt;int&gt; win_team_list at 6.
    /// </summary>
    public class Proto50101519 : ProtoMessage
    {
        public int fight_result;
        public ProtoTravelTeam left_team;
        public int promot_turns;
        public ProtoTravelTeam right_team;
        public long win_team_id;
        public List<int> win_team_list;
    }
    public class Proto50101520 : ProtoMessage
    {
        public int is_knockout;
        public List<ProtoMilitaryExploits> military_exploits_list;
    }
    public class Proto50101521 : ProtoMessage
    {
        public List<ProtoTravPeakWorth> ranker_list;
    }
    /// <summary>
    /// copper here is a List&lt;int&gt;, whereas Proto10101517 and ProtoTravelPeakBet declare
    /// copper as a single int.
    /// </summary>
    public class Proto50101522 : ProtoMessage
    {
        public List<int> copper;
    }
    public class Proto50101603 : ProtoMessage { }
    public class Proto50101604 : ProtoMessage { }
    public class Proto50101606 : ProtoMessage
    {
        public List<ProtoShopItem> item_list;
        public int type;
    }
    public class Proto50101607 : ProtoMessage
    {
        public int type;
        public ProtoShopItem updated_item;
    }
    /// <summary>
    /// Proto50101702 holds a List&lt;ProtoBrotherInfo&gt;, two ints (level 2, total_emotion 4) and
    /// a string promise at 3.
    /// </summary>
    public class Proto50101702 : ProtoMessage
    {
        public List<ProtoBrotherInfo> brother_list;
        public int level;
        public string promise;
        public int total_emotion;
    }
    /// <summary>
    /// Proto50101707 holds three lists of different element types (ProtoBrotherTask, string, int)
    /// followed by an int score at 4.
    /// </summary>
    public class Proto50101707 : ProtoMessage
    {
        public List<ProtoBrotherTask> brother_task;
        public List<string> name_list;
        public List<int> reward_index;
        public int score;
    }
    public class Proto50101801 : ProtoMessage { }
    public class Proto50101802 : ProtoMessage
    {
        public List<ProtoLWarItem> rank_list;
    }
    /// <summary>
    /// Proto50200004 and Proto50200005 each hold one List&lt;ProtoChatInfo&gt;. Proto80200001,
    /// Proto80200002 and Proto80200003 share the same layout.
    /// </summary>
    public class Proto50200004 : ProtoMessage
    {
        public List<ProtoChatInfo> content;
    }
    public class Proto50200005 : ProtoMessage
    {
        public List<ProtoChatInfo> content;
    }
    /// <summary>
    /// content here is a byte[]. It is a List&lt;ProtoChatInfo&gt; in Proto50200004 and a string in
    /// Proto11400001, so the same name carries three types across messages. voice_length also
    /// differs from voice_len in Proto10200002.
    /// </summary>
    public class Proto50200006 : ProtoMessage
    {
        public byte[] content;
        public long voice_id;
        public int voice_length;
    }
    /// <summary>
    /// Proto50200007 holds a long flaunt_id, a byte[] msg and an int type. msg defaults to null,
    /// not to an empty array.
    /// </summary>
    public class Proto50200007 : ProtoMessage
    {
        public long flaunt_id;
        public byte[] msg;
        public int type;
    }
    public class Proto50400002 : ProtoMessage
    {
        public long drop_id;
    }
    public class Proto50400003 : ProtoMessage { }
    public class Proto50400007 : ProtoMessage { }
    public class Proto50400109 : ProtoMessage { }
    /// <summary>
    /// module_list is a List&lt;string&gt;, null on a fresh instance.
    /// </summary>
    public class Proto50400110 : ProtoMessage
    {
        public List<string> module_list;
    }
    /// <summary>
    /// Proto50400112 puts base_speed before the pixel pair, so pixel_x is 2 here and 1 in
    /// Proto10400112.
    /// </summary>
    public class Proto50400112 : ProtoMessage
    {
        public int base_speed;
        public int pixel_x;
        public int pixel_y;
    }
    public class Proto50400117 : ProtoMessage
    {
        public int need_correct;
        public int pixel_x;
        public int pixel_y;
    }
    /// <summary>
    /// Proto50400203 ends with space_id where Proto10400116 ends with scene_id. Both are ints at
    /// position 3.
    /// </summary>
    public class Proto50400203 : ProtoMessage
    {
        public int pixel_x;
        public int pixel_y;
        public int space_id;
    }
    /// <summary>
    /// Each ProtoBuffStatus in buff_list has an int buff_id, a long left_time and a List&lt;int&gt;
    /// values of no fixed length.
    /// </summary>
    public class Proto50400204 : ProtoMessage
    {
        public List<ProtoBuffStatus> buff_list;
    }
    /// <summary>
    /// Proto50400306 holds page_index 1, role_set 2, self_role 3, total_page 4. self_role is one
    /// more ProtoLMRole outside the list.
    /// </summary>
    public class Proto50400306 : ProtoMessage
    {
        public int page_index;
        public List<ProtoLMRole> role_set;
        public ProtoLMRole self_role;
        public int total_page;
    }
    /// <summary>
    /// Proto50400307 has the same shape with ProtoMarLeague, but its list comes first: league_set
    /// 1, page_index 2, self_league 3, total_page 4.
    /// </summary>
    public class Proto50400307 : ProtoMessage
    {
        public List<ProtoMarLeague> league_set;
        public int page_index;
        public ProtoMarLeague self_league;
        public int total_page;
    }
    public class Proto50400308 : ProtoMessage
    {
        public int left_time;
        public int reward_flag;
        public int sign_flag;
    }
    public class Proto50400311 : ProtoMessage
    {
        public int open_flag;
    }
    public class Proto50400316 : ProtoMessage
    {
        public List<ProtoPairObj> tips_list;
    }
    public class Proto50400318 : ProtoMessage { }
    /// <summary>
    /// Proto50400322 holds left_time, page_index, rank_set (List&lt;ProtoLWarItem&gt;) and
    /// total_page, with the list at 3.
    /// </summary>
    public class Proto50400322 : ProtoMessage
    {
        public int left_time;
        public int page_index;
        public List<ProtoLWarItem> rank_set;
        public int total_page;
    }
    /// <summary>
    /// Proto50400323 and Proto50400325 each hold one ProtoEscortMapItem, not a list, under
    /// different field names.
    /// </summary>
    public class Proto50400323 : ProtoMessage
    {
        public ProtoEscortMapItem item_set;
    }
    public class Proto50400325 : ProtoMessage
    {
        public ProtoEscortMapItem escort_info;
    }
    public class Proto50400501 : ProtoMessage { }
    public class Proto50400600 : ProtoMessage { }
    /// <summary>
    /// Proto50400701 holds savvy, a List&lt;int&gt; scheme_skill_list and a List&lt;ProtoSkill&gt;
    /// skill_list. Proto50400702 and Proto50400706 use the same skill_list name for a
    /// List&lt;int&gt;.
    /// </summary>
    public class Proto50400701 : ProtoMessage
    {
        public int savvy;
        public List<int> scheme_skill_list;
        public List<ProtoSkill> skill_list;
    }
    public class Proto50400702 : ProtoMessage
    {
        public List<int> skill_list;
    }
    public class Proto50400703 : ProtoMessage
    {
        public List<int> scheme_1;
    }
    public class Proto50400706 : ProtoMessage
    {
        public List<int> skill_list;
    }
    public class Proto50400708 : ProtoMessage { }
    public class Proto50400710 : ProtoMessage
    {
        public int state;
    }
    public class Proto50400711 : ProtoMessage
    {
        public int savvy;
        public int skill_id;
        public int skill_level;
    }
    public class Proto50400801 : ProtoMessage
    {
        public int killing_value;
    }
    public class Proto50400804 : ProtoMessage
    {
        public string role_name;
    }
    public class Proto50400901 : ProtoMessage { }
    /// <summary>
    /// Proto50400903 has nineteen fields. day_pass_time (4), script_status (16) and used_sec (19)
    /// are longs, while left_sec (8) and total_sec (18) are ints. monster_rec (9),
    /// poem_appear_index (11) and puppet_list (15) are lists, and poem_text (12) is a string.
    /// </summary>
    public class Proto50400903 : ProtoMessage
    {
        public int chapter;
        public int current_floor;
        public int current_wave;
        public long day_pass_time;
        public int is_first_script;
        public int left_monster;
        public int left_relive;
        public int left_sec;
        public List<ProtoMonster> monster_rec;
        public int piece;
        public List<int> poem_appear_index;
        public string poem_text;
        public int protect_npc_blood;
        public int protect_npc_maxblood;
        public List<int> puppet_list;
        public long script_status;
        public int total_relive;
        public int total_sec;
        public long used_sec;
    }
    /// <summary>
    /// Proto50400909 holds chapter_info (List&lt;ProtoScriptChapter&gt;) then piece.
    /// </summary>
    public class Proto50400909 : ProtoMessage
    {
        public List<ProtoScriptChapter> chapter_info;
        public int piece;
    }
    /// <summary>
    /// item_list in Proto50400910 is a List&lt;int&gt;, unlike the List&lt;ProtoItem&gt; item_list
    /// fields in many other messages here.
    /// </summary>
    public class Proto50400910 : ProtoMessage
    {
        public int is_script_compact;
        public List<int> item_list;
        public int vip_multiple;
    }
    public class Proto50400911 : ProtoMessage
    {
        public int max_piece;
    }
    public class Proto50400912 : ProtoMessage
    {
        public int left_times;
    }
    /// <summary>
    /// use_tick is a long, so it cannot be stored in an int field without an explicit cast.
    /// </summary>
    public class Proto50400913 : ProtoMessage
    {
        public long use_tick;
    }
    public class Proto50400914 : ProtoMessage { }
    public class Proto50400916 : ProtoMessage
    {
        public int item_num;
        public int relive_n;
    }
    /// <summary>
    /// script_list holds ProtoScriptInfo entries of six ints each.
    /// </summary>
    public class Proto50400918 : ProtoMessage
    {
        public List<ProtoScriptInfo> script_list;
    }
    public class Proto50400919 : ProtoMessage
    {
        public int gold;
        public int left_times;
        public int script_sort;
    }
    public class Proto50400920 : ProtoMessage { }
    public class Proto50400931 : ProtoMessage
    {
        public int stage;
    }
    public class Proto50400932 : ProtoMessage
    {
        public int state;
    }
    /// <summary>
    /// Proto50400933 holds a List&lt;int&gt; drawed_star then an int total_star. The class does not
    /// relate the list's length to the total.
    /// </summary>
    public class Proto50400933 : ProtoMessage
    {
        public List<int> drawed_star;
        public int total_star;
    }
    public class Proto50401010 : ProtoMessage { }
    /// <summary>
    /// boss_info holds ProtoShusanBoss entries, each with two nested messages (aim_role,
    /// born_point). Proto80401101 carries the same list.
    /// </summary>
    public class Proto50401102 : ProtoMessage
    {
        public List<ProtoShusanBoss> boss_info;
    }
    /// <summary>
    /// Proto50401103 holds two lists of the same element type, ProtoKiller: kill_myself_list at 1
    /// and killed_player_list at 2.
    /// </summary>
    public class Proto50401103 : ProtoMessage
    {
        public List<ProtoKiller> kill_myself_list;
        public List<ProtoKiller> killed_player_list;
    }
    public class Proto50401201 : ProtoMessage
    {
        public int bet_ui;
        public int is_open;
        public int qualified;
    }
    /// <summary>
    /// Proto50401204 has thirteen fields. Longs: attacker_id 1, attacker_stake 5, defencer_stake 9.
    /// Nested: attacker_info (ProtoCQAttackerInfo) 3, attacker_shape (ProtoRoleShape) 4. Lists:
    /// attacker_id_list (List&lt;long&gt;) 2, defencer_info_list (List&lt;ProtoTeamer&gt;) 8.
    /// </summary>
    public class Proto50401204 : ProtoMessage
    {
        public long attacker_id;
        public List<long> attacker_id_list;
        public ProtoCQAttackerInfo attacker_info;
        public ProtoRoleShape attacker_shape;
        public long attacker_stake;
        public int bet_flag;
        public int curr_defencer_num;
        public List<ProtoTeamer> defencer_info_list;
        public long defencer_stake;
        /// <summary>
        /// self_stake is an int while the other two stakes are longs. Moving a stake value into it
        /// needs an explicit cast, and values above 2,147,483,647 do not fit.
        /// </summary>
        public int self_stake;
        public int state;
        public int time_left;
        public int watch_flag;
    }
    /// <summary>
    /// Proto50401205 holds rank_info (List&lt;ProtoCQRank&gt;) and an int self_rank.
    /// </summary>
    public class Proto50401205 : ProtoMessage
    {
        public List<ProtoCQRank> rank_info;
        public int self_rank;
    }
    /// <summary>
    /// Proto50401302 consists of eleven ints, from bekill_amount at 1 to total_kill at 11.
    /// </summary>
    public class Proto50401302 : ProtoMessage
    {
        public int bekill_amount;
        public int cur_bekill_amount;
        public int cur_floor;
        public int cur_kill_player;
        public int floor_kill_player;
        public int left_tick;
        public int my_exploit;
        public int my_rank;
        public int per_exploit;
        public int per_sec;
        public int total_kill;
    }
    /// <summary>
    /// Proto50401303 holds my_rank at 1 and a List&lt;ProtoPeakWarRank&gt; at 2.
    /// </summary>
    public class Proto50401303 : ProtoMessage
    {
        public int my_rank;
        public List<ProtoPeakWarRank> peak_war_list;
    }
    public class Proto50401305 : ProtoMessage
    {
        public int flag;
        public int gold;
        public int left_times;
    }
    /// <summary>
    /// Proto50401403 pairs a long ai_id with an int state. Proto50401522 carries ai_id alone.
    /// </summary>
    public class Proto50401403 : ProtoMessage
    {
        public long ai_id;
        public int state;
    }
    public class Proto50401522 : ProtoMessage
    {
        public long ai_id;
    }
    public class Proto50401523 : ProtoMessage
    {
        public int left_times;
    }
    /// <summary>
    /// Proto50403003, Proto50403004 and Proto50403005 are identical single
    /// List&lt;ProtoLWarItem&gt; rank_list messages, the same layout as Proto50101802.
    /// </summary>
    public class Proto50403003 : ProtoMessage
    {
        public List<ProtoLWarItem> rank_list;
    }
    public class Proto50403004 : ProtoMessage
    {
        public List<ProtoLWarItem> rank_list;
    }
    public class Proto50403005 : ProtoMessage
    {
        public List<ProtoLWarItem> rank_list;
    }
    /// <summary>
    /// Proto50600101 holds left_ban_sec, a long role_id at 2 and scene_addrs at 3. Each
    /// ProtoSceneAddress entry declares domain last, at position 4.
    /// </summary>
    public class Proto50600101 : ProtoMessage
    {
        public int left_ban_sec;
        public long role_id;
        public List<ProtoSceneAddress> scene_addrs;
    }
    public class Proto50600102 : ProtoMessage { }
    public class Proto50600105 : ProtoMessage
    {
        public string name;
    }
    /// <summary>
    /// Proto50700101 holds two strings, domain and gate_ip, then the int gate_port.
    /// </summary>
    public class Proto50700101 : ProtoMessage
    {
        public string domain;
        public string gate_ip;
        public int gate_port;
    }
    public class Proto50999999 : ProtoMessage
    {
        public int msec;
    }
    /// <summary>
    /// Proto51400003 holds content (string, 1), goods (List&lt;ProtoItem&gt;, 2), has_reward (int,
    /// 3) and title (string, 4).
    /// </summary>
    public class Proto51400003 : ProtoMessage
    {
        public string content;
        public List<ProtoItem> goods;
        public int has_reward;
        public string title;
    }
    /// <summary>
    /// Proto51400006 is three parallel List&lt;int&gt; fields (left_times_set, price_set,
    /// state_set) plus total_recharge. Their lengths are not tied together by the class.
    /// </summary>
    public class Proto51400006 : ProtoMessage
    {
        public List<int> left_times_set;
        public List<int> price_set;
        public List<int> state_set;
        public int total_recharge;
    }
    /// <summary>
    /// act_detail is a PActTypeItem. Its reward_info list holds PRewardItem entries, which each
    /// hold a List&lt;ProtoItem&gt; and a List&lt;ProtoPairLongString&gt;, so this message can
    /// reach four levels.
    /// </summary>
    public class Proto51400007 : ProtoMessage
    {
        public PActTypeItem act_detail;
    }
    public class Proto51400008 : ProtoMessage
    {
        public int act_index;
        public List<ProtoPairObj> reward_info;
    }
    /// <summary>
    /// act_list holds PActPanelInfo entries of three ints and a string title.
    /// </summary>
    public class Proto51400009 : ProtoMessage
    {
        public List<PActPanelInfo> act_list;
    }
    /// <summary>
    /// Proto51400101 has two lists, item_list (ProtoItem) at 1 and suit_info (ProtoSuit) at 4,
    /// around pack_size and pack_type.
    /// </summary>
    public class Proto51400101 : ProtoMessage
    {
        public List<ProtoItem> item_list;
        public int pack_size;
        public int pack_type;
        public List<ProtoSuit> suit_info;
    }
    /// <summary>
    /// Proto51400102 holds five ints: add_exp, gold_cost, index, left_time, total_time.
    /// </summary>
    public class Proto51400102 : ProtoMessage
    {
        public int add_exp;
        public int gold_cost;
        public int index;
        public int left_time;
        public int total_time;
    }
    public class Proto51400103 : ProtoMessage
    {
        public int pack_size;
    }
    public class Proto51400106 : ProtoMessage
    {
        public int item_id;
    }
    public class Proto51400111 : ProtoMessage { }
    public class Proto51400112 : ProtoMessage { }
    /// <summary>
    /// Proto51400113 holds coord_x, coord_y, map_count, map_index and state, all ints.
    /// </summary>
    public class Proto51400113 : ProtoMessage
    {
        public int coord_x;
        public int coord_y;
        public int map_count;
        public int map_index;
        public int state;
    }
    /// <summary>
    /// Proto51400115 puts item_set (List&lt;ProtoItem&gt;) between item_index and prop_index.
    /// Proto51400116 keeps prop_index but at position 3 after two ints.
    /// </summary>
    public class Proto51400115 : ProtoMessage
    {
        public int item_index;
        public List<ProtoItem> item_set;
        public int prop_index;
    }
    public class Proto51400116 : ProtoMessage
    {
        public int item_amount;
        public int item_id;
        public int prop_index;
    }
    /// <summary>
    /// Proto51400117 holds two List&lt;int&gt; fields (draw_days 1, draw_vips 2), an int login_days
    /// 3 and a List&lt;TipsItem&gt; login_reward 4.
    /// </summary>
    public class Proto51400117 : ProtoMessage
    {
        public List<int> draw_days;
        public List<int> draw_vips;
        public int login_days;
        public List<TipsItem> login_reward;
    }
    public class Proto51400118 : ProtoMessage
    {
        public int draw_day;
    }
    public class Proto51400119 : ProtoMessage
    {
        public int draw_flag;
        public int reward_flag;
    }
    public class Proto51400133 : ProtoMessage
    {
        public List<ProtoSellOut> sellout_set;
    }
    public class Proto51400152 : ProtoMessage
    {
        public int need_gold;
    }
    public class Proto51400153 : ProtoMessage { }
    /// <summary>
    /// Proto51400301 holds deposit_mail_amount and a List&lt;ProtoMailInfo&gt;. Each entry has a
    /// long mail_id at position 4.
    /// </summary>
    public class Proto51400301 : ProtoMessage
    {
        public int deposit_mail_amount;
        public List<ProtoMailInfo> mail_list;
    }
    /// <summary>
    /// Proto51400302 has twelve fields. goods_list (List&lt;ProtoItem&gt;) is 5, mail_id (long) 8,
    /// and mail_content 7, mail_title 9 and role_name 11 are strings. ProtoMailInfo shares mail_id,
    /// mail_title, mail_type, role_name and left_minute with it.
    /// </summary>
    public class Proto51400302 : ProtoMessage
    {
        public int bind_copper;
        public int copper;
        public int coupon;
        public int gold;
        public List<ProtoItem> goods_list;
        public int left_minute;
        public string mail_content;
        public long mail_id;
        public string mail_title;
        public int mail_type;
        public string role_name;
        public int sender_vip;
    }
    /// <summary>
    /// Proto51400325 and Proto51400329 are identical single List&lt;ProtoTaskInfo&gt; messages.
    /// Each task holds its own List&lt;ProtoTaskCond&gt;.
    /// </summary>
    public class Proto51400325 : ProtoMessage
    {
        public List<ProtoTaskInfo> task_list;
    }
    public class Proto51400329 : ProtoMessage
    {
        public List<ProtoTaskInfo> task_list;
    }
    public class Proto51400333 : ProtoMessage
    {
        public int step;
    }
    public class Proto51400335 : ProtoMessage { }
    public class Proto51400336 : ProtoMessage { }
    public class Proto51400338 : ProtoMessage
    {
        public int value;
    }
    /// <summary>
    /// Proto51400339 carries one ProtoItem at 2, not a list, between is_crit_award and type.
    /// </summary>
    public class Proto51400339 : ProtoMessage
    {
        public int is_crit_award;
        public ProtoItem item;
        public int type;
    }
    public class Proto51400343 : ProtoMessage
    {
        public int status;
    }
    /// <summary>
    /// Proto51400344 has eight fields with two ProtoMoney references, fast_gold at 2 and
    /// task_award_money at 7. It also has two List&lt;ProtoItem&gt; fields, extra_item at 1 and
    /// task_award_item at 6, and one PLvTaskItem, routine_task, at 3.
    /// </summary>
    public class Proto51400344 : ProtoMessage
    {
        public List<ProtoItem> extra_item;
        public ProtoMoney fast_gold;
        public PLvTaskItem routine_task;
        public int routine_task_index;
        public int task_award_exp;
        public List<ProtoItem> task_award_item;
        public ProtoMoney task_award_money;
        public int total_routine_size;
    }
    public class Proto51400345 : ProtoMessage { }
    /// <summary>
    /// Proto51400347 holds left_times, task_list and total_times. Each ProtoTrialTask in the list
    /// nests its own ProtoMoney.
    /// </summary>
    public class Proto51400347 : ProtoMessage
    {
        public int left_times;
        public List<ProtoTrialTask> task_list;
        public int total_times;
    }
    public class Proto51400351 : ProtoMessage { }
    public class Proto51400353 : ProtoMessage { }
    public class Proto51400355 : ProtoMessage { }
    public class Proto51400356 : ProtoMessage { }
    /// <summary>
    /// Proto51400357 holds a single ProtoItem at 1 followed by five ints. The n_ and s_ pairs sort
    /// so that n_consume is 3, n_left_times 4, s_consume 5 and s_left_times 6.
    /// </summary>
    public class Proto51400357 : ProtoMessage
    {
        public ProtoItem item;
        public int money_amount;
        public int n_consume;
        public int n_left_times;
        public int s_consume;
        public int s_left_times;
    }
    public class Proto51400358 : ProtoMessage
    {
        public int crit_times;
    }
    /// <summary>
    /// Proto51400401 holds four ints: item_money, mount_grade, mount_prop, mount_shape.
    /// </summary>
    public class Proto51400401 : ProtoMessage
    {
        public int item_money;
        public int mount_grade;
        public int mount_prop;
        public int mount_shape;
    }
    public class Proto51400402 : ProtoMessage
    {
        public int eva_flag;
        public int mount_grade;
    }
    /// <summary>
    /// Proto51400406 holds a long curr_exp, three ints and a List&lt;ProtoAIllusion&gt;.
    /// Proto80400604 carries curr_exp, curr_lvl and id too, plus last_sec, type and unlock from
    /// ProtoAIllusion's layout.
    /// </summary>
    public class Proto51400406 : ProtoMessage
    {
        public long curr_exp;
        public int curr_lvl;
        public int first_id;
        public int id;
        public List<ProtoAIllusion> illusion_list;
    }
    public class Proto51400409 : ProtoMessage
    {
        public int id;
    }
    public class Proto51400411 : ProtoMessage
    {
        public int result_id;
    }
    /// <summary>
    /// Proto51400414 holds attr as a List&lt;int&gt; then mount_id.
    /// </summary>
    public class Proto51400414 : ProtoMessage
    {
        public List<int> attr;
        public int mount_id;
    }
    /// <summary>
    /// Proto51400501 has twenty-six fields. beast_id (long) is 6, beast_name (string) 8 and
    /// skill_set (List&lt;ProtoBeastSkill&gt;) 23. The earth_soul that is 9 in Proto50100031 is 12
    /// here, because more fields sort ahead of it.
    /// </summary>
    public class Proto51400501 : ProtoMessage
    {
        public int ability_trans_rate;
        public int action_state;
        public int attack;
        public int beast_ability;
        public int beast_growth;
        public long beast_id;
        public int beast_level;
        public string beast_name;
        public int beast_sort;
        public int conbine_value;
        public int crite;
        public int earth_soul;
        public int earth_value;
        public int force;
        public int growth_attack;
        public int growth_crit;
        public int growth_hit;
        public int hit;
        public int is_guard;
        public int life_soul;
        public int life_value;
        public int skill_block;
        public List<ProtoBeastSkill> skill_set;
        public int sky_soul;
        public int sky_value;
        public int total_value;
    }
    /// <summary>
    /// beast_set holds ProtoBaseBeastInfo entries of eight fields, each with a long beast_id at 5
    /// and a string beast_name at 6.
    /// </summary>
    public class Proto51400502 : ProtoMessage
    {
        public List<ProtoBaseBeastInfo> beast_set;
    }
    public class Proto51400504 : ProtoMessage
    {
        public int skill_id;
    }
    /// <summary>
    /// Proto51400506 pairs the long beast_id with an int beast_state.
    /// </summary>
    public class Proto51400506 : ProtoMessage
    {
        public long beast_id;
        public int beast_state;
    }
    public class Proto51400507 : ProtoMessage
    {
        public int change_value;
        public int success_flag;
        public int upgrade_flag;
    }
    /// <summary>
    /// Proto51400508 holds a long beast_id at 1 and two ints, growth_level and growth_value.
    /// </summary>
    public class Proto51400508 : ProtoMessage
    {
        public long beast_id;
        public int growth_level;
        public int growth_value;
    }
    /// <summary>
    /// skill_book_id here is a List&lt;int&gt;, while Proto51400512 and Proto11400512 declare
    /// skill_book_id as a single int.
    /// </summary>
    public class Proto51400510 : ProtoMessage
    {
        public int lucky;
        public List<int> skill_book_id;
    }
    public class Proto51400512 : ProtoMessage
    {
        public int skill_book_id;
    }
    public class Proto51400513 : ProtoMessage
    {
        public int lucky;
    }
    public class Proto51400516 : ProtoMessage
    {
        public List<ProtoBeastSkill> skill_set;
    }
    /// <summary>
    /// Proto51400519 holds six ints, interleaved by alphabetical order: earth_soul 1, earth_value
    /// 2, life_soul 3, life_value 4, sky_soul 5, sky_value 6.
    /// </summary>
    public class Proto51400519 : ProtoMessage
    {
        public int earth_soul;
        public int earth_value;
        public int life_soul;
        public int life_value;
        public int sky_soul;
        public int sky_value;
    }
    /// <summary>
    /// Proto51400520 holds refine_flag, refine_value, soul_type and upgrade_flag, all ints.
    /// </summary>
    public class Proto51400520 : ProtoMessage
    {
        public int refine_flag;
        public int refine_value;
        public int soul_type;
        public int upgrade_flag;
    }
    /// <summary>
    /// Proto51400521 has fourteen fields: the string beast_name at 3, the long main_beast at 12 and
    /// ints elsewhere. Unlike Proto51400519 it carries no *_value counterparts for the soul fields.
    /// </summary>
    public class Proto51400521 : ProtoMessage
    {
        public int ability;
        public int attack;
        public string beast_name;
        public int beast_sort;
        public int conbine_value;
        public int crit;
        public int earth_soul;
        public int force;
        public int growth_lvl;
        public int hit;
        public int life_soul;
        public long main_beast;
        public int sky_soul;
        public int total_value;
    }
    /// <summary>
    /// Proto51400522 holds ability, beast_id (long, 2), conbine_value, force and total_value.
    /// </summary>
    public class Proto51400522 : ProtoMessage
    {
        public int ability;
        public long beast_id;
        public int conbine_value;
        public int force;
        public int total_value;
    }
    /// <summary>
    /// Proto51400600 holds six fields with cost_item (List&lt;ProtoPairObj&gt;) at 5, between
    /// cost_gold and refine_value.
    /// </summary>
    public class Proto51400600 : ProtoMessage
    {
        public int all_gold;
        public int copper_to_gold;
        public int cost_copper;
        public int cost_gold;
        public List<ProtoPairObj> cost_item;
        public int refine_value;
    }
    /// <summary>
    /// Proto51400601 holds four ints: add_value, is_upgrade, pkg_index, pkg_type.
    /// </summary>
    public class Proto51400601 : ProtoMessage
    {
        public int add_value;
        public int is_upgrade;
        public int pkg_index;
        public int pkg_type;
    }
    /// <summary>
    /// Proto51400602 holds six ints from aim_item_id to pkg_type.
    /// </summary>
    public class Proto51400602 : ProtoMessage
    {
        public int aim_item_id;
        public int item_id;
        public int lack_bind_copper;
        public int lack_copper;
        public int pkg_index;
        public int pkg_type;
    }
    public class Proto51400603 : ProtoMessage
    {
        public int aim_item_id;
    }
    public class Proto51400606 : ProtoMessage { }
    public class Proto51400607 : ProtoMessage { }
    public class Proto51400608 : ProtoMessage { }
    public class Proto51400609 : ProtoMessage { }
    public class Proto51400610 : ProtoMessage { }
    public class Proto51400611 : ProtoMessage { }
    public class Proto51400612 : ProtoMessage { }
    public class Proto51400614 : ProtoMessage
    {
        public int item_id;
    }
    public class Proto51400615 : ProtoMessage { }
    public class Proto51400616 : ProtoMessage
    {
        public int item_des_id;
    }
    public class Proto51400617 : ProtoMessage
    {
        public int equip_id;
        public int result;
    }
    /// <summary>
    /// Proto51400618 carries one ProtoEquipPolishStruct at 1 and item_id at 2.
    /// </summary>
    public class Proto51400618 : ProtoMessage
    {
        public ProtoEquipPolishStruct extras_attr;
        public int item_id;
    }
    /// <summary>
    /// Proto51400619 has eight fields. equip_polish_list (List&lt;ProtoEquipPolishStruct&gt;) is 5;
    /// cost_jewel_amount, cost_lock_amount, cost_money_amount and cost_money_type come before it,
    /// and is_special, item_id and luck_num after.
    /// </summary>
    public class Proto51400619 : ProtoMessage
    {
        public int cost_jewel_amount;
        public int cost_lock_amount;
        public int cost_money_amount;
        public int cost_money_type;
        public List<ProtoEquipPolishStruct> equip_polish_list;
        public int is_special;
        public int item_id;
        public int luck_num;
    }
    /// <summary>
    /// Proto51400620 holds attr_list 1, is_batch 2, item_id 3, luck_value 4. Each attr_list entry
    /// is a ProtoEquipPolishStruct with its own inner list.
    /// </summary>
    public class Proto51400620 : ProtoMessage
    {
        public List<ProtoEquipPolishStruct> attr_list;
        public int is_batch;
        public int item_id;
        public int luck_value;
    }
    /// <summary>
    /// Proto51400621 pairs item_id with a single ProtoEquipPolishStruct select_result.
    /// </summary>
    public class Proto51400621 : ProtoMessage
    {
        public int item_id;
        public ProtoEquipPolishStruct select_result;
    }
    public class Proto51400622 : ProtoMessage
    {
        public int aim_item_id;
    }
    public class Proto51400623 : ProtoMessage
    {
        public List<ProtoItem> result_item_list;
    }
    /// <summary>
    /// Proto51400651 has six fields and three lists: fashion_list (ProtoItem) at 1,
    /// show_fashion_list (int) at 5 and show_vip_fashion_list (int) at 6.
    /// </summary>
    public class Proto51400651 : ProtoMessage
    {
        public List<ProtoItem> fashion_list;
        public int fashion_part;
        public int in_use_id;
        public int pkg_index;
        public List<int> show_fashion_list;
        public List<int> show_vip_fashion_list;
    }
    /// <summary>
    /// Proto51400652 and Proto51400653 share the pkg_index and pkg_type tail at 2 and 3. They
    /// differ only in the name of the first int, old_fashion_id versus fashion_id.
    /// </summary>
    public class Proto51400652 : ProtoMessage
    {
        public int old_fashion_id;
        public int pkg_index;
        public int pkg_type;
    }
    public class Proto51400653 : ProtoMessage
    {
        public int fashion_id;
        public int pkg_index;
        public int pkg_type;
    }
    public class Proto51400655 : ProtoMessage
    {
        public int equip_part;
    }
    /// <summary>
    /// Proto51400656 holds three ints: fashion_id, fashion_mall_type, mall_gold_price.
    /// </summary>
    public class Proto51400656 : ProtoMessage
    {
        public int fashion_id;
        public int fashion_mall_type;
        public int mall_gold_price;
    }
    public class Proto51400657 : ProtoMessage { }
    /// <summary>
    /// Proto51400701 has five fields. Only cur_label_id is a plain int; the others are lists of
    /// ProtoLimitTimeLabel, int, ProtoPairObj and int.
    /// </summary>
    public class Proto51400701 : ProtoMessage
    {
        public int cur_label_id;
        public List<ProtoLimitTimeLabel> limit_time_label_list;
        public List<int> permant_label_list;
        public List<ProtoPairObj> prop_list;
        public List<int> unshown_list;
    }
    public class Proto51400702 : ProtoMessage
    {
        public int label_id;
    }
    public class Proto51400703 : ProtoMessage
    {
        public int label_id;
    }
    public class Proto51400704 : ProtoMessage
    {
        public int label_id;
        public int left_time;
    }
    /// <summary>
    /// Proto51400804 has ten fields with vip_gift (List&lt;ProtoVipGift&gt;) at 9. isHaveGift sits
    /// at 7 by case-insensitive order, between gold and need_gold.
    /// </summary>
    public class Proto51400804 : ProtoMessage
    {
        public int free_dg_pro_cool;
        public int free_divine_get;
        public int free_divine_reset;
        public int free_relive_times;
        public int free_transfer;
        public int gold;
        public int isHaveGift;
        public int need_gold;
        public List<ProtoVipGift> vip_gift;
        public int vip_type;
    }
    public class Proto51400805 : ProtoMessage
    {
        public List<ProtoPairObj> vip_fashion_set;
    }
    public class Proto51400901 : ProtoMessage { }
    /// <summary>
    /// Proto51400902 declares its three List&lt;int&gt; fields in alphabetical order: cost_fifty 1,
    /// cost_one 2, cost_ten 3, then luck_value 4.
    /// </summary>
    public class Proto51400902 : ProtoMessage
    {
        public List<int> cost_fifty;
        public List<int> cost_one;
        public List<int> cost_ten;
        public int luck_value;
    }
    /// <summary>
    /// Proto51400903, Proto51400904 and Proto51400905 are identical single List&lt;ProtoItem&gt;
    /// item_list messages.
    /// </summary>
    public class Proto51400903 : ProtoMessage
    {
        public List<ProtoItem> item_list;
    }
    public class Proto51400904 : ProtoMessage
    {
        public List<ProtoItem> item_list;
    }
    public class Proto51400905 : ProtoMessage
    {
        public List<ProtoItem> item_list;
    }
    /// <summary>
    /// record_list holds ProtoDivineRecord entries. Proto51401708 and Proto81400901 carry the same
    /// layout.
    /// </summary>
    public class Proto51400908 : ProtoMessage
    {
        public List<ProtoDivineRecord> record_list;
    }
    public class Proto51400909 : ProtoMessage { }
    public class Proto51401001 : ProtoMessage
    {
        public ProtoSysSetting setting;
    }
    public class Proto51401003 : ProtoMessage
    {
        public ProtoHookDetail hook;
    }
    /// <summary>
    /// Proto51401101 holds achieve_list (List&lt;ProtoAchieveDetail&gt;) then progress.
    /// </summary>
    public class Proto51401101 : ProtoMessage
    {
        public List<ProtoAchieveDetail> achieve_list;
        public int progress;
    }
    /// <summary>
    /// Proto51401201 holds exp 1, item_list 2, money (ProtoMoney) 3, savvy 4.
    /// </summary>
    public class Proto51401201 : ProtoMessage
    {
        public int exp;
        public List<ProtoItem> item_list;
        public ProtoMoney money;
        public int savvy;
    }
    /// <summary>
    /// Proto51401202 and Proto51401203 are identical single int left_tick messages.
    /// </summary>
    public class Proto51401202 : ProtoMessage
    {
        public int left_tick;
    }
    public class Proto51401203 : ProtoMessage
    {
        public int left_tick;
    }
    public class Proto51401207 : ProtoMessage
    {
        public int gold;
    }
    public class Proto51401208 : ProtoMessage
    {
        public int script_info;
    }
    public class Proto51401302 : ProtoMessage
    {
        public int award_num;
        public int left_time;
    }
    /// <summary>
    /// item_list here is a List&lt;string&gt;, unlike the ProtoItem or int lists of the same name
    /// elsewhere.
    /// </summary>
    public class Proto51401401 : ProtoMessage
    {
        public List<string> item_list;
        public int notice_num;
    }
    /// <summary>
    /// Proto51401402 holds five ints: award, cur_index, cycle, score, show_link.
    /// </summary>
    public class Proto51401402 : ProtoMessage
    {
        public int award;
        public int cur_index;
        public int cycle;
        public int score;
        public int show_link;
    }
    public class Proto51401411 : ProtoMessage { }
    public class Proto51401414 : ProtoMessage { }
    public class Proto51401421 : ProtoMessage
    {
        public List<ProtoExpRestore> restore_list;
    }
    /// <summary>
    /// gift_list holds ProtoMediaGiftDef entries, each with its own List&lt;ProtoItem&gt; items at
    /// position 5.
    /// </summary>
    public class Proto51401431 : ProtoMessage
    {
        public List<ProtoMediaGiftDef> gift_list;
    }
    public class Proto51401432 : ProtoMessage { }
    /// <summary>
    /// Proto51401441 holds an int liveness and a List&lt;int&gt; received_award_list.
    /// </summary>
    public class Proto51401441 : ProtoMessage
    {
        public int liveness;
        public List<int> received_award_list;
    }
    public class Proto51401451 : ProtoMessage
    {
        public List<ProtoLvlReward> rewards_info;
    }
    public class Proto51401452 : ProtoMessage
    {
        public int level;
    }
    public class Proto51401462 : ProtoMessage { }
    /// <summary>
    /// Proto51401501 holds bowl_hp, bowl_type and goods_speed. Each ProtoCBowlItemType entry has
    /// three ints: id, speed, value.
    /// </summary>
    public class Proto51401501 : ProtoMessage
    {
        public int bowl_hp;
        public int bowl_type;
        public List<ProtoCBowlItemType> goods_speed;
    }
    /// <summary>
    /// Proto51401502 holds goods_info (List&lt;ProtoCopperBowlItem&gt;) 1, round 2, rounds_num 3.
    /// </summary>
    public class Proto51401502 : ProtoMessage
    {
        public List<ProtoCopperBowlItem> goods_info;
        public int round;
        public int rounds_num;
    }
    /// <summary>
    /// Proto51401503 holds six ints, from bind_copper 1 to round_over 6.
    /// </summary>
    public class Proto51401503 : ProtoMessage
    {
        public int bind_copper;
        public int bind_gold;
        public int bowl_hp;
        public int copper;
        public int game_over;
        public int round_over;
    }
    /// <summary>
    /// Proto51401504 has twelve fields with three lists: bowl_cost_list (int) 3, bowl_hp_list (int)
    /// 5, goods_speed (ProtoCBowlItemType) 9. bowl_hp at 4 is a separate single int next to
    /// bowl_hp_list.
    /// </summary>
    public class Proto51401504 : ProtoMessage
    {
        public int bind_copper;
        public int bind_gold;
        public List<int> bowl_cost_list;
        public int bowl_hp;
        public List<int> bowl_hp_list;
        public int bowl_type;
        public int copper;
        public int game_over;
        public List<ProtoCBowlItemType> goods_speed;
        public int has_prev_day_award;
        public int round;
        public int rounds_num;
    }
    /// <summary>
    /// Proto51401505 holds six ints: three base amounts then three vip_extra_ amounts.
    /// </summary>
    public class Proto51401505 : ProtoMessage
    {
        public int bind_copper;
        public int bind_gold;
        public int copper;
        public int vip_extra_bind_copper;
        public int vip_extra_bing_gold;
        public int vip_extra_copper;
    }
    /// <summary>
    /// Each ProtoCBRankRecord in rank_records declares reward and score as uint. Combining them
    /// with an int in C# arithmetic promotes both operands to long.
    /// </summary>
    public class Proto51401506 : ProtoMessage
    {
        public List<ProtoCBRankRecord> rank_records;
    }
    public class Proto51401511 : ProtoMessage
    {
        public int game_status;
    }
    /// <summary>
    /// Proto51401512 holds six ints. gold_dice_cost is 1 and special_dice_cost 6; Proto51401514
    /// places the same two names at 7 and 13.
    /// </summary>
    public class Proto51401512 : ProtoMessage
    {
        public int gold_dice_cost;
        public int is_random;
        public int pet_hp;
        public int pet_pos_idx;
        public int point;
        public int special_dice_cost;
    }
    /// <summary>
    /// Proto51401514 has thirteen fields. awards (List&lt;ProtoItem&gt;) is 1, event_list 6 and
    /// next_event_list 9, both List&lt;ProtoDRoadEvent&gt;. Each event nests a ProtoItem item_vo.
    /// </summary>
    public class Proto51401514 : ProtoMessage
    {
        public List<ProtoItem> awards;
        public int base_pet_hp;
        public int cd_base;
        public int cd_rate;
        public int curr_round;
        public List<ProtoDRoadEvent> event_list;
        public int gold_dice_cost;
        public int max_rounds;
        public List<ProtoDRoadEvent> next_event_list;
        public int pet_hp;
        public int pet_index;
        public int pet_pos_idx;
        public int special_dice_cost;
    }
    public class Proto51401601 : ProtoMessage
    {
        public List<ProtoShopItem> item_list;
        public int shop_type;
    }
    public class Proto51401602 : ProtoMessage
    {
        public int item_id;
        public int shop_type;
    }
    /// <summary>
    /// Proto51401701 holds two single ProtoPairObj fields, all_cost at 1 and once_cost at 5, and
    /// two List&lt;ProtoItem&gt; fields, item_list at 2 and own_list at 6.
    /// </summary>
    public class Proto51401701 : ProtoMessage
    {
        public ProtoPairObj all_cost;
        public List<ProtoItem> item_list;
        public int left_times;
        public int max_times;
        public ProtoPairObj once_cost;
        public List<ProtoItem> own_list;
    }
    public class Proto51401702 : ProtoMessage { }
    public class Proto51401705 : ProtoMessage
    {
        public List<ProtoItem> item_list;
        public int left_times;
    }
    public class Proto51401706 : ProtoMessage { }
    public class Proto51401707 : ProtoMessage { }
    public class Proto51401708 : ProtoMessage
    {
        public List<ProtoDivineRecord> record_list;
    }
    /// <summary>
    /// Proto51401709 keeps only the two List&lt;ProtoItem&gt; fields of Proto51401701, at positions
    /// 1 and 2.
    /// </summary>
    public class Proto51401709 : ProtoMessage
    {
        public List<ProtoItem> item_list;
        public List<ProtoItem> own_list;
    }
    /// <summary>
    /// Proto51401801 holds awards_item (List&lt;ProtoItem&gt;) 1, one ProtoItem display_item 2, and
    /// has_awards 3.
    /// </summary>
    public class Proto51401801 : ProtoMessage
    {
        public List<ProtoItem> awards_item;
        public ProtoItem display_item;
        public int has_awards;
    }
    /// <summary>
    /// Proto51401806 holds two ints and tipsItem, a List&lt;TipsItem&gt; that is null until
    /// assigned.
    /// </summary>
    public class Proto51401806 : ProtoMessage
    {
        public int cur_value;
        public int target_value;
        public List<TipsItem> tipsItem;
    }
    /// <summary>
    /// Proto51401820 holds two List&lt;int&gt; fields, ingot_list and reward_states, then
    /// today_account. Proto51401821 carries reward_states alone.
    /// </summary>
    public class Proto51401820 : ProtoMessage
    {
        public List<int> ingot_list;
        public List<int> reward_states;
        public int today_account;
    }
    public class Proto51401821 : ProtoMessage
    {
        public List<int> reward_states;
    }
    public class Proto51401822 : ProtoMessage { }
    /// <summary>
    /// Proto51401901 holds curr_wing_id 1, wing_list (List&lt;ProtoWing&gt;) 2, wing_skill 3,
    /// wing_skill_level 4.
    /// </summary>
    public class Proto51401901 : ProtoMessage
    {
        public int curr_wing_id;
        public List<ProtoWing> wing_list;
        public int wing_skill;
        public int wing_skill_level;
    }
    /// <summary>
    /// Proto51401902 declares the same three ints as ProtoWing in the same order, so the values
    /// correspond position for position even though the types differ.
    /// </summary>
    public class Proto51401902 : ProtoMessage
    {
        public int wing_id;
        public int wing_level;
        public int wing_process;
    }
    /// <summary>
    /// Proto51402101 has thirteen fields, all int except item_list (List&lt;ProtoItem&gt;) at 5.
    /// </summary>
    public class Proto51402101 : ProtoMessage
    {
        public int attend_score;
        public int begin_tick;
        public int end_tick;
        public int gold_times;
        public List<ProtoItem> item_list;
        public int left_activity_tick;
        public int left_free_tick;
        public int per_gold;
        public int prize_pool;
        public int rank;
        public int score;
        public int state;
        public int used_gold;
    }
    public class Proto51402102 : ProtoMessage
    {
        public int award_index;
    }
    /// <summary>
    /// award_item_list is a List&lt;int&gt;, not a List&lt;ProtoItem&gt;.
    /// </summary>
    public class Proto51402104 : ProtoMessage
    {
        public List<int> award_item_list;
    }
    /// <summary>
    /// Proto51402201 holds two List&lt;int&gt; fields, cloud_type_vc then cloud_vc. Proto51402205
    /// starts with the same two.
    /// </summary>
    public class Proto51402201 : ProtoMessage
    {
        public List<int> cloud_type_vc;
        public List<int> cloud_vc;
    }
    /// <summary>
    /// Proto51402203 holds four ints: copper_times, god_num, next_gold_cost, nimbus_num.
    /// </summary>
    public class Proto51402203 : ProtoMessage
    {
        public int copper_times;
        public int god_num;
        public int next_gold_cost;
        public int nimbus_num;
    }
    public class Proto51402204 : ProtoMessage
    {
        public int god_num;
        public int nimbus_num;
    }
    /// <summary>
    /// Proto51402205 has nine fields: the two cloud lists at 1 and 2, then seven ints ending with
    /// nimbus_num at 9.
    /// </summary>
    public class Proto51402205 : ProtoMessage
    {
        public List<int> cloud_type_vc;
        public List<int> cloud_vc;
        public int copper_cost;
        public int copper_times;
        public int god_direct_cost;
        public int god_num;
        public int gold_cost;
        public int high_direct_cost;
        public int nimbus_num;
    }
    /// <summary>
    /// Proto51402301 has twenty-three ints. cur_ fields run from 1 to 13, need_lvl is 14,
    /// next_lingqi and next_xianqi are 15 and 16, and total_ fields run from 17 to 23.
    /// </summary>
    public class Proto51402301 : ProtoMessage
    {
        public int cur_attack;
        public int cur_avoid;
        public int cur_blood;
        public int cur_crit;
        public int cur_defence;
        public int cur_hit;
        public int cur_level;
        public int cur_lingqi;
        public int cur_property;
        public int cur_realm;
        public int cur_step;
        public int cur_toughness;
        public int cur_xianqi;
        public int need_lvl;
        public int next_lingqi;
        public int next_xianqi;
        public int total_attack;
        public int total_avoid;
        public int total_blood;
        public int total_crit;
        public int total_defence;
        public int total_hit;
        public int total_toughness;
    }
    public class Proto51402302 : ProtoMessage { }
    public class Proto51402402 : ProtoMessage
    {
        public int condition;
    }
    public class Proto51402403 : ProtoMessage
    {
        public List<ProtoItem> item_list;
    }
    public class Proto51402404 : ProtoMessage
    {
        public List<ProtoItem> item_list;
    }
    /// <summary>
    /// mw_list holds ProtoMagicWeapon entries, each naming its id magicweapon_id rather than mw_id.
    /// </summary>
    public class Proto51402501 : ProtoMessage
    {
        public List<ProtoMagicWeapon> mw_list;
    }
    /// <summary>
    /// mw_curr_id is a whole ProtoMagicWeapon reference, not an int, so reading its id goes through
    /// the nested object. is_active is a bool.
    /// </summary>
    public class Proto51402502 : ProtoMessage
    {
        public bool is_active;
        public ProtoMagicWeapon mw_curr_id;
    }
    /// <summary>
    /// Proto51402503 carries rank_star_grade and rank_star_progress after mw_id. Proto51402504
    /// carries the qua_star_ pair plus skill_id and skill_level.
    /// </summary>
    public class Proto51402503 : ProtoMessage
    {
        public int mw_id;
        public int rank_star_grade;
        public int rank_star_progress;
    }
    public class Proto51402504 : ProtoMessage
    {
        public int mw_id;
        public int qua_star_grade;
        public int qua_star_progress;
        public int skill_id;
        public int skill_level;
    }
    /// <summary>
    /// Proto51402505 holds mw_id, mw_rank_level, the bool put_on, and a long role_id at 4.
    /// </summary>
    public class Proto51402505 : ProtoMessage
    {
        public int mw_id;
        public int mw_rank_level;
        public bool put_on;
        public long role_id;
    }
    /// <summary>
    /// Proto51402701 has twenty-seven ints. cultivation is 1, cur_ fields run from 2 to 12, level
    /// is 13, need_lvl 14, round 15, skill_id 16, skill_lvl 17, and total_ fields run from 18 to
    /// 27.
    /// </summary>
    public class Proto51402701 : ProtoMessage
    {
        public int cultivation;
        public int cur_attack;
        public int cur_attack_low;
        public int cur_avoid;
        public int cur_crit;
        public int cur_cultivation;
        public int cur_defence;
        public int cur_defence_low;
        public int cur_health;
        public int cur_hit;
        public int cur_magic;
        public int cur_toughness;
        public int level;
        public int need_lvl;
        public int round;
        public int skill_id;
        public int skill_lvl;
        public int total_attack;
        public int total_attack_low;
        public int total_avoid;
        public int total_crit;
        public int total_defence;
        public int total_defence_low;
        public int total_health;
        public int total_hit;
        public int total_magic;
        public int total_toughness;
    }
    public class Proto51402702 : ProtoMessage
    {
        public int flag;
    }
    /// <summary>
    /// Proto51402703 holds three ints: cultivation, extra_exp, left_times.
    /// </summary>
    public class Proto51402703 : ProtoMessage
    {
        public int cultivation;
        public int extra_exp;
        public int left_times;
    }
    /// <summary>
    /// Proto51402704 has eight fields. Item_list (List&lt;ProtoMallItem&gt;) is 6 by
    /// case-insensitive order, and C# is case-sensitive, so code must write Item_list with the
    /// capital letter.
    /// </summary>
    public class Proto51402704 : ProtoMessage
    {
        public int copper;
        public int cultivation;
        public int extra_exp;
        public int get_cultivation;
        public int gold;
        public List<ProtoMallItem> Item_list;
        public int left_times;
        public int need_exp;
    }
    /// <summary>
    /// Proto51402705 holds cultivation, flag, get_cultivation and gold.
    /// </summary>
    public class Proto51402705 : ProtoMessage
    {
        public int cultivation;
        public int flag;
        public int get_cultivation;
        public int gold;
    }
    public class Proto51402901 : ProtoMessage { }
    public class Proto51402904 : ProtoMessage { }
    public class Proto51402905 : ProtoMessage
    {
        public int vip_type;
    }
    public class Proto51403002 : ProtoMessage { }
    public class Proto80100101 : ProtoMessage
    {
        public string name;
    }
    public class Proto80100102 : ProtoMessage { }
    /// <summary>
    /// Proto80100103 holds three longs (beast_id, master_id, new_beast_id) and then the int
    /// update_type at 4.
    /// </summary>
    public class Proto80100103 : ProtoMessage
    {
        public long beast_id;
        public long master_id;
        public long new_beast_id;
        public int update_type;
    }
    public class Proto80100104 : ProtoMessage
    {
        public int brother_id;
    }
    public class Proto80100105 : ProtoMessage
    {
        public string role_name;
    }
    public class Proto80100107 : ProtoMessage { }
    public class Proto80100108 : ProtoMessage
    {
        public string leaver_name;
    }
    /// <summary>
    /// invitor is a single ProtoRoleInfo. Proto80100402 instead carries a ProtoTeamer, which has
    /// three more fields.
    /// </summary>
    public class Proto80100401 : ProtoMessage
    {
        public ProtoRoleInfo invitor;
    }
    public class Proto80100402 : ProtoMessage
    {
        public ProtoTeamer applicant;
    }
    public class Proto80100403 : ProtoMessage
    {
        public int fb_id;
    }
    /// <summary>
    /// Each ProtoFBReadyInfo in ready_info pairs a bool is_ready with a long role_id.
    /// </summary>
    public class Proto80100404 : ProtoMessage
    {
        public List<ProtoFBReadyInfo> ready_info;
    }
    /// <summary>
    /// use_times_set holds ProtoFBUseTimes entries, each a long role_id and an int use_times.
    /// </summary>
    public class Proto80100406 : ProtoMessage
    {
        public List<ProtoFBUseTimes> use_times_set;
    }
    public class Proto80100501 : ProtoMessage { }
    public class Proto80100502 : ProtoMessage { }
    public class Proto80100503 : ProtoMessage { }
    public class Proto80100504 : ProtoMessage { }
    public class Proto80100505 : ProtoMessage { }
    public class Proto80100901 : ProtoMessage { }
    public class Proto80101001 : ProtoMessage { }
    public class Proto80101101 : ProtoMessage { }
    public class Proto80101102 : ProtoMessage { }
    /// <summary>
    /// Proto80101401 and Proto80101409 are identical single int partner_career_1 messages.
    /// </summary>
    public class Proto80101401 : ProtoMessage
    {
        public int partner_career_1;
    }
    public class Proto80101403 : ProtoMessage
    {
        public List<ProtoWeddingIcon> wedding_icon_list;
    }
    /// <summary>
    /// reply is a long here, while Proto10101408 and Proto10101506 declare reply as an int.
    /// </summary>
    public class Proto80101404 : ProtoMessage
    {
        public long reply;
    }
    public class Proto80101405 : ProtoMessage
    {
        public int wedding_type;
    }
    public class Proto80101407 : ProtoMessage
    {
        public int is_has_wedding;
    }
    /// <summary>
    /// Proto80101408 holds item_id (int), receiver_id and sender_id (long) and sender_name
    /// (string), in that order.
    /// </summary>
    public class Proto80101408 : ProtoMessage
    {
        public int item_id;
        public long receiver_id;
        public long sender_id;
        public string sender_name;
    }
    public class Proto80101409 : ProtoMessage
    {
        public int partner_career_1;
    }
    public class Proto80101410 : ProtoMessage
    {
        public int result;
    }
    /// <summary>
    /// Proto80101501 places the long team_id between two strings, leader_name and team_name.
    /// </summary>
    public class Proto80101501 : ProtoMessage
    {
        public string leader_name;
        public long team_id;
        public string team_name;
    }
    /// <summary>
    /// Proto80101502 has five fields: fight_state 1, left_team_id (long) 2, left_teamers 3,
    /// left_tick 4, right_teamers 5. Both lists hold ProtoTravelTeamer entries.
    /// </summary>
    public class Proto80101502 : ProtoMessage
    {
        public int fight_state;
        public long left_team_id;
        public List<ProtoTravelTeamer> left_teamers;
        public int left_tick;
        public List<ProtoTravelTeamer> right_teamers;
    }
    /// <summary>
    /// Proto80101503 has eleven fields: is_winner 1, the loss_ group at 2 to 5 and the win_ group
    /// at 6 to 11. win_team_id at 10 is the only long.
    /// </summary>
    public class Proto80101503 : ProtoMessage
    {
        public int is_winner;
        public int loss_alive_teamer;
        public int loss_left_blood;
        public int loss_team_force;
        public string loss_team_name;
        public int win_alive_teamer;
        public int win_left_blood;
        public int win_team_force;
        public int win_team_icon;
        public long win_team_id;
        public string win_team_name;
    }
    /// <summary>
    /// attack_team and self_team are full Proto50101510 messages, each with its own
    /// List&lt;ProtoTeamer&gt; teamer_list, carried alongside attack_teamer_list and
    /// self_teamer_list here.
    /// </summary>
    public class Proto80101508 : ProtoMessage
    {
        public Proto50101510 attack_team;
        public List<ProtoTeamer> attack_teamer_list;
        public int left_tick;
        public Proto50101510 self_team;
        public List<ProtoTeamer> self_teamer_list;
    }
    public class Proto80200001 : ProtoMessage
    {
        public List<ProtoChatInfo> content;
    }
    public class Proto80200002 : ProtoMessage
    {
        public List<ProtoChatInfo> content;
    }
    public class Proto80200003 : ProtoMessage
    {
        public List<ProtoChatInfo> content;
    }
    /// <summary>
    /// Proto80200004 holds two ints, chat_channel and opra.
    /// </summary>
    public class Proto80200004 : ProtoMessage
    {
        public int chat_channel;
        public int opra;
    }
    /// <summary>
    /// Proto80200006 holds shout_detail_list at 3. Each ProtoShoutDetail nests a ProtoShoutItem
    /// with a byte[] msg and a ProtoBrocastRole.
    /// </summary>
    public class Proto80200006 : ProtoMessage
    {
        public int channel_type;
        public int scene_id;
        public List<ProtoShoutDetail> shout_detail_list;
        public int shout_id;
    }
    public class Proto80200007 : ProtoMessage
    {
        public string content;
        public int type;
    }
    /// <summary>
    /// icon_type is a List&lt;ProtoPairObj&gt; and may repeat an obj_id.
    /// </summary>
    public class Proto80400100 : ProtoMessage
    {
        public List<ProtoPairObj> icon_type;
    }
    /// <summary>
    /// Proto80400101 has forty fields. Four are long (experience 9, league_id 13, role_id 28,
    /// team_id 35) and three are strings (league_name 14, name 23, server_prev 31); the rest are
    /// ints.
    /// </summary>
    public class Proto80400101 : ProtoMessage
    {
        public int blood;
        public int brother_id;
        public int camp_id;
        public int career;
        public int chat_scene;
        public int clothes_id;
        public int cur_label;
        public int equip_refine_view_index;
        public long experience;
        public int fashion_clothes;
        public int fashion_weapon;
        public int force;
        public long league_id;
        public string league_name;
        public int level;
        public int magic;
        public int max_blood;
        public int max_magic;
        public int mount_lvl;
        public int mount_sort;
        public int mw_id;
        public int mw_rank_level;
        public string name;
        public int name_color;
        public int pixel_x;
        public int pixel_y;
        public int pk_state;
        public long role_id;
        public int scene_id;
        public int server_id;
        public string server_prev;
        public int sex;
        public int space_id;
        public int speed;
        public long team_id;
        public int toward;
        public int vip_type;
        public int weapon_id;
        public int wing_id;
        public int wing_level;
    }
    /// <summary>
    /// Proto80400102 also has forty fields, and positions 13 to 34 carry the same names as in
    /// Proto80400101. equip_refine_view_index, mw_id, mw_rank_level and scene_id are longs here but
    /// ints there, so copying from this message into that one needs explicit casts.
    /// </summary>
    public class Proto80400102 : ProtoMessage
    {
        public long beast_id;
        public int blood;
        public int camp_id;
        public int career;
        public int clothes_id;
        public int cur_label;
        public long equip_refine_view_index;
        public int fashion_clothes;
        public int fashion_weapon;
        public int fight_state;
        public int gather_state;
        public int is_copy;
        public long league_id;
        public string league_name;
        public int level;
        public int magic;
        public int max_blood;
        public int max_magic;
        public int mount_lvl;
        public int mount_sort;
        public long mw_id;
        public long mw_rank_level;
        public string name;
        public int name_color;
        public int pixel_x;
        public int pixel_y;
        public int pk_state;
        public long role_id;
        public long scene_id;
        public int server_id;
        public string server_prev;
        public int sex;
        public int space_id;
        public int speed;
        public int toward;
        public int vip_type;
        public int weapon_id;
        public long weapon_lvl;
        public int wing_id;
        public int wing_level;
    }
    /// <summary>
    /// Proto80400103 has ten fields with two longs, beast_id 2 and master_id 7, and the string
    /// beast_name at 3.
    /// </summary>
    public class Proto80400103 : ProtoMessage
    {
        public int ability;
        public long beast_id;
        public string beast_name;
        public int beast_sort;
        public int beast_speed;
        public int growth_lvl;
        public long master_id;
        public int pixel_x;
        public int pixel_y;
        public int space_id;
    }
    public class Proto80400104 : ProtoMessage
    {
        public long mover_id;
    }
    /// <summary>
    /// Proto80400105 declares arrive_tick as a long, while Proto10400109 declares it as an int.
    /// mover_id is 2 and step_list 3.
    /// </summary>
    public class Proto80400105 : ProtoMessage
    {
        public long arrive_tick;
        public long mover_id;
        public List<ProtoCoord> step_list;
        public int toward;
    }
    /// <summary>
    /// Proto80400106 and Proto80400114 are identical four-int layouts. Proto80400107 keeps only
    /// effect_id and effect_sort.
    /// </summary>
    public class Proto80400106 : ProtoMessage
    {
        public int effect_id;
        public int effect_sort;
        public int pixel_x;
        public int pixel_y;
    }
    public class Proto80400107 : ProtoMessage
    {
        public int effect_id;
        public int effect_sort;
    }
    public class Proto80400108 : ProtoMessage
    {
        public List<ProtoActRewardNotify> notify_list;
    }
    public class Proto80400109 : ProtoMessage
    {
        public int last;
    }
    /// <summary>
    /// Proto80400111 has fifteen fields, eight of them long, including fight_state (5) and toward
    /// (15). Both of those are ints in Proto80400102, so moving them across needs a cast.
    /// </summary>
    public class Proto80400111 : ProtoMessage
    {
        public long ai_blood;
        public long ai_id;
        public int ai_sort;
        public long born_tick;
        public long fight_state;
        public long league_index;
        public string league_name;
        public long max_blood;
        public long miss_tick;
        public int pixel_x;
        public int pixel_y;
        public int scene_id;
        public int space_id;
        public int speed;
        public long toward;
    }
    /// <summary>
    /// Proto80400112 has twelve fields with two List&lt;long&gt; fields, no_viewer_set at 9 and
    /// viewer_set at 12, and a long drop_id at 2. Nothing in the class stops one id from appearing
    /// in both lists.
    /// </summary>
    public class Proto80400112 : ProtoMessage
    {
        public int amount;
        public long drop_id;
        public int drop_type;
        public int goods_type;
        public int item_id;
        public int left_protect_sec;
        public int money_type;
        public int no_auto_pickup;
        public List<long> no_viewer_set;
        public int pixel_x;
        public int pixel_y;
        public List<long> viewer_set;
    }
    /// <summary>
    /// Proto80400113 holds a long mover_id then two ints, skill_id and stop_by_buff.
    /// </summary>
    public class Proto80400113 : ProtoMessage
    {
        public long mover_id;
        public int skill_id;
        public int stop_by_buff;
    }
    public class Proto80400114 : ProtoMessage
    {
        public int effect_id;
        public int effect_sort;
        public int pixel_x;
        public int pixel_y;
    }
    public class Proto80400115 : ProtoMessage
    {
        public int space_id;
    }
    /// <summary>
    /// Proto80400116 holds account, chat_ip, the int chat_port and session. The layout resembles
    /// Proto50700101 but adds account and session.
    /// </summary>
    public class Proto80400116 : ProtoMessage
    {
        public string account;
        public string chat_ip;
        public int chat_port;
        public string session;
    }
    /// <summary>
    /// Proto80400201 has nine fields: add_tick 1, fighter_id (long) 2, skill_id 3, skill_level 4,
    /// skill_pixel_x 5, skill_pixel_y 6, skill_step 7, target_id (long) 8, target_list 9. skill_id
    /// is field 1 in Proto10400201 but 3 here.
    /// </summary>
    public class Proto80400201 : ProtoMessage
    {
        public int add_tick;
        public long fighter_id;
        public int skill_id;
        public int skill_level;
        public int skill_pixel_x;
        public int skill_pixel_y;
        public int skill_step;
        public long target_id;
        public List<ProtoSkillTarget> target_list;
    }
    /// <summary>
    /// fight_info is a ProtoFightInfo of seven fields with a long attackor_id at 1. fighter_id
    /// follows at 2.
    /// </summary>
    public class Proto80400202 : ProtoMessage
    {
        public ProtoFightInfo fight_info;
        public long fighter_id;
    }
    /// <summary>
    /// Proto80400203 holds a long fighter_id, a List&lt;int&gt; status_id_list and a
    /// List&lt;SkillStatusItem&gt; status_list. The two lists are not tied in length.
    /// </summary>
    public class Proto80400203 : ProtoMessage
    {
        public long fighter_id;
        public List<int> status_id_list;
        public List<SkillStatusItem> status_list;
    }
    public class Proto80400205 : ProtoMessage
    {
        public long fighter_id;
        public int status;
    }
    /// <summary>
    /// Proto80400206 has twenty fields, all int except experience (10) and fighter_id (11), which
    /// are long.
    /// </summary>
    public class Proto80400206 : ProtoMessage
    {
        public int attack;
        public int attack_lower;
        public int attack_upper;
        public int avoid;
        public int crit;
        public int damage;
        public int defence;
        public int defence_lower;
        public int defence_upper;
        public long experience;
        public long fighter_id;
        public int force;
        public int hit;
        public int killing_value;
        public int level;
        public int lucky;
        public int max_blood;
        public int max_magic;
        public int reduction;
        public int toughness;
    }
    /// <summary>
    /// status_detial is a ProtoStatus holding one int value1, the same shape as SkillStatusItem,
    /// though the two are separate types.
    /// </summary>
    public class Proto80400207 : ProtoMessage
    {
        public long fighter_id;
        public int status;
        public ProtoStatus status_detial;
    }
    /// <summary>
    /// Proto80400208 has twenty-one fields. camp_id (1), league_id (7), role_id (14) and weapon_lvl
    /// (21) are long, while src_role_id (16) is an int, so placing a role_id there needs an
    /// explicit cast and only fits up to 2,147,483,647.
    /// </summary>
    public class Proto80400208 : ProtoMessage
    {
        public long camp_id;
        public int clothes_id;
        public int cur_label;
        public int fashion_clothes;
        public int fashion_weapon;
        public int is_protect;
        public long league_id;
        public string league_name;
        public int mount_id;
        public int mount_lvl;
        public int mw_id;
        public int mw_rank_lvl;
        public int refine_lvl;
        public long role_id;
        public int role_level;
        public int src_role_id;
        public int update_type;
        public int value;
        public int vip_type;
        public int weapon_id;
        public long weapon_lvl;
    }
    public class Proto80400209 : ProtoMessage { }
    /// <summary>
    /// Proto80400210 holds a single ProtoCoord location at 1 and the long mover_id at 2.
    /// </summary>
    public class Proto80400210 : ProtoMessage
    {
        public ProtoCoord location;
        public long mover_id;
    }
    public class Proto80400211 : ProtoMessage
    {
        public int hit_type;
    }
    public class Proto80400213 : ProtoMessage
    {
        public int guide_tick_sec;
    }
    public class Proto80400214 : ProtoMessage
    {
        public long mover_id;
        public int pixel_x;
        public int pixel_y;
    }
    /// <summary>
    /// Proto80400216 holds two lists, tips_set (List&lt;TipsItem&gt;) and tips_str_set
    /// (List&lt;string&gt;). Their lengths are independent.
    /// </summary>
    public class Proto80400216 : ProtoMessage
    {
        public List<TipsItem> tips_set;
        public List<string> tips_str_set;
    }
    public class Proto80400217 : ProtoMessage
    {
        public int cur_blood;
        public int max_blood;
    }
    public class Proto80400218 : ProtoMessage { }
    public class Proto80400219 : ProtoMessage { }
    /// <summary>
    /// Proto80400220 has six fields: the nine of Proto80400201 without add_tick, skill_step and
    /// target_id. For example, target_list is 6 here and 9 there.
    /// </summary>
    public class Proto80400220 : ProtoMessage
    {
        public long fighter_id;
        public int skill_id;
        public int skill_level;
        public int skill_pixel_x;
        public int skill_pixel_y;
        public List<ProtoSkillTarget> target_list;
    }
    public class Proto80400221 : ProtoMessage { }
    public class Proto80400222 : ProtoMessage
    {
        public int state;
    }
    /// <summary>
    /// Proto80400223 adds add_tick at 1 and type at 8 to the Proto80400220 layout, moving
    /// fighter_id to 2 and target_list to 7.
    /// </summary>
    public class Proto80400223 : ProtoMessage
    {
        public int add_tick;
        public long fighter_id;
        public int skill_id;
        public int skill_level;
        public int skill_pixel_x;
        public int skill_pixel_y;
        public List<ProtoSkillTarget> target_list;
        public int type;
    }
    public class Proto80400224 : ProtoMessage { }
    /// <summary>
    /// Proto80400225 holds attack_id (long) 1, dart_type 2, mover_id (long) 3, pixel_x 4, pixel_y
    /// 5.
    /// </summary>
    public class Proto80400225 : ProtoMessage
    {
        public long attack_id;
        public int dart_type;
        public long mover_id;
        public int pixel_x;
        public int pixel_y;
    }
    public class Proto80400226 : ProtoMessage
    {
        public long fighter_id;
    }
    /// <summary>
    /// Proto80400227 holds the long mover_id then a List&lt;ProtoCoord&gt; step_list.
    /// </summary>
    public class Proto80400227 : ProtoMessage
    {
        public long mover_id;
        public List<ProtoCoord> step_list;
    }
    public class Proto80400228 : ProtoMessage
    {
        public long mover_id;
    }
    /// <summary>
    /// Proto80400229, Proto80400241 and Proto81400105 share one layout: long role_id at 1 and
    /// string role_name at 2.
    /// </summary>
    public class Proto80400229 : ProtoMessage
    {
        public long role_id;
        public string role_name;
    }
    public class Proto80400230 : ProtoMessage
    {
        public int item_id;
    }
    public class Proto80400231 : ProtoMessage
    {
        public long mover_id;
    }
    public class Proto80400232 : ProtoMessage
    {
        public List<TipsItem> item_list;
    }
    /// <summary>
    /// Each ProtoNearRole in role_list nests its own ProtoCoord location, so every entry needs two
    /// objects built.
    /// </summary>
    public class Proto80400233 : ProtoMessage
    {
        public List<ProtoNearRole> role_list;
    }
    public class Proto80400234 : ProtoMessage
    {
        public long mover_id;
        public string note;
    }
    /// <summary>
    /// Proto80400235 holds flag, two longs (hide_ai_id 2, show_ai_id 3) and the string show_ai_name
    /// at 4.
    /// </summary>
    public class Proto80400235 : ProtoMessage
    {
        public int flag;
        public long hide_ai_id;
        public long show_ai_id;
        public string show_ai_name;
    }
    public class Proto80400236 : ProtoMessage { }
    public class Proto80400241 : ProtoMessage
    {
        public long role_id;
        public string role_name;
    }
    /// <summary>
    /// Proto80400242 puts respone_type ahead of the Proto80400241 pair, shifting role_id to 2 and
    /// role_name to 3.
    /// </summary>
    public class Proto80400242 : ProtoMessage
    {
        public int respone_type;
        public long role_id;
        public string role_name;
    }
    public class Proto80400243 : ProtoMessage { }
    /// <summary>
    /// Proto80400246 and Proto80400247 are identical single List&lt;ProtoItem&gt; item_list
    /// messages.
    /// </summary>
    public class Proto80400246 : ProtoMessage
    {
        public List<ProtoItem> item_list;
    }
    public class Proto80400247 : ProtoMessage
    {
        public List<ProtoItem> item_list;
    }
    /// <summary>
    /// Proto80400306 holds leader_id (long) 1, no_team 2, team_state 3 and teamer_set
    /// (List&lt;ProtoTeamer&gt;) 4.
    /// </summary>
    public class Proto80400306 : ProtoMessage
    {
        public long leader_id;
        public int no_team;
        public int team_state;
        public List<ProtoTeamer> teamer_set;
    }
    public class Proto80400308 : ProtoMessage
    {
        public int quit_type;
    }
    /// <summary>
    /// Proto80400309 has five fields with the long role_id at 3 and the string role_name last at 5.
    /// </summary>
    public class Proto80400309 : ProtoMessage
    {
        public int fight_force;
        public int oper_type;
        public long role_id;
        public int role_level;
        public string role_name;
    }
    /// <summary>
    /// Proto80400310 holds the string oper_name followed by two ints, oper_result and oper_type.
    /// </summary>
    public class Proto80400310 : ProtoMessage
    {
        public string oper_name;
        public int oper_result;
        public int oper_type;
    }
    public class Proto80400311 : ProtoMessage
    {
        public long role_id;
    }
    public class Proto80400320 : ProtoMessage
    {
        public long role_id;
        public int state;
    }
    /// <summary>
    /// Proto80400331 holds blue_score, left_time and red_score, all ints.
    /// </summary>
    public class Proto80400331 : ProtoMessage
    {
        public int blue_score;
        public int left_time;
        public int red_score;
    }
    public class Proto80400332 : ProtoMessage
    {
        public int add_exp;
        public int total_exp;
    }
    public class Proto80400333 : ProtoMessage
    {
        public List<ProtoLeagueFighter> fighter_set;
    }
    public class Proto80400334 : ProtoMessage
    {
        public int fighting_state;
    }
    public class Proto80400335 : ProtoMessage
    {
        public int activity_state;
        public int activity_type;
    }
    /// <summary>
    /// Proto80400336 has seven fields: fight_state 1, lose_id (long) 2, lose_league 3, lose_name 4,
    /// win_id (long) 5, win_league 6, win_name 7.
    /// </summary>
    public class Proto80400336 : ProtoMessage
    {
        public int fight_state;
        public long lose_id;
        public string lose_league;
        public string lose_name;
        public long win_id;
        public string win_league;
        public string win_name;
    }
    /// <summary>
    /// Proto80400337 holds two ProtoTeamer references, first_role at 1 and second_role at 4.
    /// Proto80400351 has the same pair at 1 and 3 because it lacks martial_state.
    /// </summary>
    public class Proto80400337 : ProtoMessage
    {
        public ProtoTeamer first_role;
        public int left_time;
        public int martial_state;
        public ProtoTeamer second_role;
        public int total_time;
    }
    public class Proto80400338 : ProtoMessage
    {
        public int result_state;
    }
    public class Proto80400339 : ProtoMessage
    {
        public int left_time;
    }
    /// <summary>
    /// Proto80400340 and Proto80400350 are identical eight-int layouts, the first_ group at 1 to 4
    /// and the second_ group at 5 to 8.
    /// </summary>
    public class Proto80400340 : ProtoMessage
    {
        public int first_cur_blood;
        public int first_cur_magic;
        public int first_total_blood;
        public int first_total_magic;
        public int second_cur_blood;
        public int second_cur_magic;
        public int second_total_blood;
        public int second_total_magic;
    }
    public class Proto80400341 : ProtoMessage { }
    public class Proto80400342 : ProtoMessage { }
    public class Proto80400343 : ProtoMessage { }
    public class Proto80400344 : ProtoMessage
    {
        public int league_state;
    }
    public class Proto80400345 : ProtoMessage
    {
        public int add_contri;
    }
    public class Proto80400346 : ProtoMessage { }
    /// <summary>
    /// Proto80400347 holds six ints: add_anima, add_exp, fight_state, rank, rank_change,
    /// rank_differ.
    /// </summary>
    public class Proto80400347 : ProtoMessage
    {
        public int add_anima;
        public int add_exp;
        public int fight_state;
        public int rank;
        public int rank_change;
        public int rank_differ;
    }
    /// <summary>
    /// Proto80400348 has win_count at 2 and win_name at 3. Proto80400349 drops win_count, so
    /// win_name moves to 2.
    /// </summary>
    public class Proto80400348 : ProtoMessage
    {
        public string lose_name;
        public int win_count;
        public string win_name;
    }
    public class Proto80400349 : ProtoMessage
    {
        public string lose_name;
        public string win_name;
    }
    public class Proto80400350 : ProtoMessage
    {
        public int first_cur_blood;
        public int first_cur_magic;
        public int first_total_blood;
        public int first_total_magic;
        public int second_cur_blood;
        public int second_cur_magic;
        public int second_total_blood;
        public int second_total_magic;
    }
    public class Proto80400351 : ProtoMessage
    {
        public ProtoTeamer first_role;
        public int left_time;
        public ProtoTeamer second_role;
    }
    public class Proto80400355 : ProtoMessage
    {
        public List<ProtoLWarItem> role_set;
    }
    /// <summary>
    /// Proto80400356 holds six ints from cur_wave to total_wave.
    /// </summary>
    public class Proto80400356 : ProtoMessage
    {
        public int cur_wave;
        public int left_time;
        public int open_mode;
        public int pass_count;
        public int stage_state;
        public int total_wave;
    }
    /// <summary>
    /// Proto80400370 holds finish_flag then a List&lt;ProtoLTItem&gt; task_set of four-int entries.
    /// </summary>
    public class Proto80400357 : ProtoMessage
    {
        public int buff_id;
    }
    public class Proto80400359 : ProtoMessage { }
    public class Proto80400362 : ProtoMessage { }
    public class Proto80400365 : ProtoMessage
    {
        public List<ProtoSevenRankItem> rank_set;
    }
    public class Proto80400366 : ProtoMessage
    {
        public int active_time;
        public int left_time;
    }
    public class Proto80400367 : ProtoMessage { }
    public class Proto80400368 : ProtoMessage { }
    public class Proto80400369 : ProtoMessage
    {
        public int fight_type;
        public int left_open_time;
        public int type;
    }
    public class Proto80400370 : ProtoMessage
    {
        public int finish_flag;
        public List<ProtoLTItem> task_set;
    }
    /// <summary>
    /// Proto80400371 holds item_set (List&lt;ProtoItem&gt;) at 1 and task_id at 2.
    /// </summary>
    public class Proto80400371 : ProtoMessage
    {
        public List<ProtoItem> item_set;
        public int task_id;
    }
    public class Proto80400372 : ProtoMessage { }
    public class Proto80400373 : ProtoMessage
    {
        public int cur_progress;
        public int left_time;
    }
    /// <summary>
    /// Proto80400375 holds both an int attackor and a long attackor_id. They are separate members
    /// of different widths.
    /// </summary>
    public class Proto80400375 : ProtoMessage
    {
        public int attackor;
        public long attackor_id;
    }
    public class Proto80400376 : ProtoMessage
    {
        public long role_id;
    }
    public class Proto80400378 : ProtoMessage
    {
        public int left_times;
    }
    public class Proto80400382 : ProtoMessage { }
    /// <summary>
    /// Proto80400383 holds attack_career (int), attack_id (long) and attack_name (string).
    /// </summary>
    public class Proto80400383 : ProtoMessage
    {
        public int attack_career;
        public long attack_id;
        public string attack_name;
    }
    /// <summary>
    /// Proto80400401 puts the long fighter_id between two ints, blood and max_blood.
    /// </summary>
    public class Proto80400401 : ProtoMessage
    {
        public int blood;
        public long fighter_id;
        public int max_blood;
    }
    public class Proto80400402 : ProtoMessage { }
    /// <summary>
    /// Proto80400403 holds two longs, new_id then src_id.
    /// </summary>
    public class Proto80400403 : ProtoMessage
    {
        public long new_id;
        public long src_id;
    }
    /// <summary>
    /// Proto80400404 holds career, pixel_x, pixel_y, role_id (long) and role_name. Proto80400406
    /// keeps the pixel pair and role_id at 1 to 3.
    /// </summary>
    public class Proto80400404 : ProtoMessage
    {
        public int career;
        public int pixel_x;
        public int pixel_y;
        public long role_id;
        public string role_name;
    }
    public class Proto80400405 : ProtoMessage
    {
        public long role_id;
    }
    public class Proto80400406 : ProtoMessage
    {
        public int pixel_x;
        public int pixel_y;
        public long role_id;
    }
    public class Proto80400502 : ProtoMessage { }
    public class Proto80400503 : ProtoMessage { }
    public class Proto80400504 : ProtoMessage { }
    /// <summary>
    /// Proto80400602 holds two longs, beast_id and master_id.
    /// </summary>
    public class Proto80400602 : ProtoMessage
    {
        public long beast_id;
        public long master_id;
    }
    /// <summary>
    /// Proto80400604 holds curr_exp (long) 1, curr_lvl 2, id 3, last_sec 4, type 5 and the bool
    /// unlock 6.
    /// </summary>
    public class Proto80400604 : ProtoMessage
    {
        public long curr_exp;
        public int curr_lvl;
        public int id;
        public int last_sec;
        public int type;
        public bool unlock;
    }
    public class Proto80400801 : ProtoMessage
    {
        public int left_time;
    }
    /// <summary>
    /// Proto80400802 and Proto80400803 are identical single int vip_type messages.
    /// </summary>
    public class Proto80400802 : ProtoMessage
    {
        public int vip_type;
    }
    public class Proto80400803 : ProtoMessage
    {
        public int vip_type;
    }
    public class Proto80400901 : ProtoMessage
    {
        public int even_cut;
        public int prop_rate;
    }
    /// <summary>
    /// Proto80400902 carries left_monster and monster_rec at 1 and 2, the same pair that sits at 6
    /// and 9 in Proto50400903.
    /// </summary>
    public class Proto80400902 : ProtoMessage
    {
        public int left_monster;
        public List<ProtoMonster> monster_rec;
    }
    public class Proto80400903 : ProtoMessage
    {
        public int left_relive;
        public int total_relive;
    }
    /// <summary>
    /// Proto80400904 holds current_wave, finish_wave and total_wave, all ints.
    /// </summary>
    public class Proto80400904 : ProtoMessage
    {
        public int current_wave;
        public int finish_wave;
        public int total_wave;
    }
    /// <summary>
    /// Proto80400906 has ten fields: item (List&lt;ProtoItem&gt;) at 6, used_tick (long) at 10 and
    /// ints elsewhere.
    /// </summary>
    public class Proto80400906 : ProtoMessage
    {
        public int ai_score;
        public int copper;
        public int exp;
        public int flag;
        public int is_first_pass;
        public List<ProtoItem> item;
        public int no_card;
        public int rescue_amount;
        public int star_level;
        public long used_tick;
    }
    /// <summary>
    /// Proto80400907 holds two ints and a single ProtoCoord safe_point, null until built.
    /// </summary>
    public class Proto80400907 : ProtoMessage
    {
        public int effect_id;
        public int effect_sort;
        public ProtoCoord safe_point;
    }
    public class Proto80400909 : ProtoMessage
    {
        public int blood;
    }
    /// <summary>
    /// Proto80400910 holds is_novice_script then a List&lt;int&gt; puppet_list, the same list name
    /// and type used in Proto50400903.
    /// </summary>
    public class Proto80400910 : ProtoMessage
    {
        public int is_novice_script;
        public List<int> puppet_list;
    }
    public class Proto80400911 : ProtoMessage { }
    public class Proto80400913 : ProtoMessage
    {
        public int floor;
    }
    /// <summary>
    /// Proto80400915 holds two longs, attackor_id and defender_id.
    /// </summary>
    public class Proto80400915 : ProtoMessage
    {
        public long attackor_id;
        public long defender_id;
    }
    public class Proto80400916 : ProtoMessage
    {
        public int date_tick;
    }
    public class Proto80400917 : ProtoMessage
    {
        public int tip_id;
    }
    /// <summary>
    /// Proto80400918 pairs a long ai_id with an int poem_text_index.
    /// </summary>
    public class Proto80400918 : ProtoMessage
    {
        public long ai_id;
        public int poem_text_index;
    }
    public class Proto80400919 : ProtoMessage
    {
        public long wave_id;
    }
    /// <summary>
    /// Proto80400920 and Proto80400922 both lead with the string bekill_name. The second string is
    /// killer_name in the first and red_name in the second.
    /// </summary>
    public class Proto80400920 : ProtoMessage
    {
        public string bekill_name;
        public string killer_name;
    }
    public class Proto80400921 : ProtoMessage { }
    public class Proto80400922 : ProtoMessage
    {
        public string bekill_name;
        public string red_name;
    }
    /// <summary>
    /// Proto80400923 holds a long rescue_id then two ints, rescue_left and rescue_sort.
    /// </summary>
    public class Proto80400923 : ProtoMessage
    {
        public long rescue_id;
        public int rescue_left;
        public int rescue_sort;
    }
    /// <summary>
    /// Proto80400924 holds a long role_id, a string role_name and an int state.
    /// </summary>
    public class Proto80400924 : ProtoMessage
    {
        public long role_id;
        public string role_name;
        public int state;
    }
    public class Proto80400925 : ProtoMessage
    {
        public int last_sec;
        public long role_id;
    }
    public class Proto80400926 : ProtoMessage { }
    public class Proto80401010 : ProtoMessage { }
    public class Proto80401011 : ProtoMessage { }
    public class Proto80401012 : ProtoMessage { }
    public class Proto80401013 : ProtoMessage { }
    public class Proto80401101 : ProtoMessage
    {
        public List<ProtoShusanBoss> boss_info;
    }
    public class Proto80401102 : ProtoMessage
    {
        public string killer_name;
    }
    public class Proto80401103 : ProtoMessage
    {
        public long bekilled_id;
        public string bekilled_name;
    }
    /// <summary>
    /// Proto80401201 holds attackers (List&lt;ProtoCQAttackerInfo&gt;) and an int defencer_num. The
    /// count is a separate field, not derived from the list.
    /// </summary>
    public class Proto80401201 : ProtoMessage
    {
        public List<ProtoCQAttackerInfo> attackers;
        public int defencer_num;
    }
    public class Proto80401202 : ProtoMessage
    {
        public int state;
    }
    public class Proto80401203 : ProtoMessage
    {
        public int time;
        public int type;
    }
    /// <summary>
    /// Proto80401204 holds a long attacker_id and two ints, type and value.
    /// </summary>
    public class Proto80401204 : ProtoMessage
    {
        public long attacker_id;
        public int type;
        public int value;
    }
    /// <summary>
    /// Proto80401301 shares wing_id and wing_level with ProtoWing but leads with a long fighter_id
    /// instead of ending with wing_process.
    /// </summary>
    public class Proto80401301 : ProtoMessage
    {
        public long fighter_id;
        public int wing_id;
        public int wing_level;
    }
    public class Proto80401302 : ProtoMessage
    {
        public int left_sec;
    }
    public class Proto80401303 : ProtoMessage
    {
        public int floor;
    }
    public class Proto80401304 : ProtoMessage
    {
        public int wing_id;
    }
    /// <summary>
    /// zhuling_open is a bool, so a fresh instance reads false.
    /// </summary>
    public class Proto80401305 : ProtoMessage
    {
        public bool zhuling_open;
    }
    public class Proto80401401 : ProtoMessage
    {
        public int show_transfer;
    }
    /// <summary>
    /// Proto80401402 has seven fields with the long leader_id at 5 and the string leader_name at 6.
    /// </summary>
    public class Proto80401402 : ProtoMessage
    {
        public int admire_sort;
        public int clothes_id;
        public int fashion_clothes;
        public int fashion_weapon;
        public long leader_id;
        public string leader_name;
        public int weapon_id;
    }
    public class Proto80401403 : ProtoMessage { }
    public class Proto80401404 : ProtoMessage { }
    /// <summary>
    /// Proto80401411 holds a List&lt;ProtoPairObj&gt; hand and an int left_time.
    /// </summary>
    public class Proto80401411 : ProtoMessage
    {
        public List<ProtoPairObj> hand;
        public int left_time;
    }
    public class Proto80401412 : ProtoMessage
    {
        public int sort;
    }
    public class Proto80401501 : ProtoMessage { }
    public class Proto80403001 : ProtoMessage { }
    public class Proto80403002 : ProtoMessage { }
    /// <summary>
    /// Proto81400101 holds pack_item_list (List&lt;ProtoItem&gt;) and pack_type. Proto81400102
    /// holds del_item_list (List&lt;ProtoDelItem&gt;) and the same pack_type at 2.
    /// </summary>
    public class Proto81400101 : ProtoMessage
    {
        public List<ProtoItem> pack_item_list;
        public int pack_type;
    }
    public class Proto81400102 : ProtoMessage
    {
        public List<ProtoDelItem> del_item_list;
        public int pack_type;
    }
    /// <summary>
    /// Proto81400103 has seven fields: longs activity_score at 1 and reputation at 7, and five ints
    /// between them.
    /// </summary>
    public class Proto81400103 : ProtoMessage
    {
        public long activity_score;
        public int bind_copper;
        public int bind_gold;
        public int copper;
        public int exploit;
        public int gold;
        public long reputation;
    }
    /// <summary>
    /// Proto81400104 holds the int cmd and a single ProtoTaskInfo task_info, which nests its own
    /// List&lt;ProtoTaskCond&gt;.
    /// </summary>
    public class Proto81400104 : ProtoMessage
    {
        public int cmd;
        public ProtoTaskInfo task_info;
    }
    public class Proto81400105 : ProtoMessage
    {
        public long role_id;
        public string role_name;
    }
    public class Proto81400106 : ProtoMessage { }
    public class Proto81400107 : ProtoMessage
    {
        public int lastest_task_id;
    }
    public class Proto81400108 : ProtoMessage { }
    /// <summary>
    /// Proto81400109 holds four ints: lack_bind_copper, lack_copper, need_gold, return_recogn.
    /// </summary>
    public class Proto81400109 : ProtoMessage
    {
        public int lack_bind_copper;
        public int lack_copper;
        public int need_gold;
        public int return_recogn;
    }
    /// <summary>
    /// skill_info is one ProtoBeastSkill of seven ints, not a list.
    /// </summary>
    public class Proto81400111 : ProtoMessage
    {
        public ProtoBeastSkill skill_info;
    }
    public class Proto81400201 : ProtoMessage { }
    public class Proto81400202 : ProtoMessage { }
    /// <summary>
    /// Proto81400203 holds six ints: cmd, cond_index, cur_value, final_value, status, task_id.
    /// </summary>
    public class Proto81400203 : ProtoMessage
    {
        public int cmd;
        public int cond_index;
        public int cur_value;
        public int final_value;
        public int status;
        public int task_id;
    }
    public class Proto81400302 : ProtoMessage { }
    public class Proto81400601 : ProtoMessage { }
    /// <summary>
    /// Proto81400602 holds four ints: fashion_id, left_sec, pkg_index, pkg_type.
    /// </summary>
    public class Proto81400602 : ProtoMessage
    {
        public int fashion_id;
        public int left_sec;
        public int pkg_index;
        public int pkg_type;
    }
    /// <summary>
    /// prop_map is a List&lt;ProtoPairObj&gt;, not a dictionary, so it keeps insertion order and
    /// can hold the same obj_id more than once.
    /// </summary>
    public class Proto81400604 : ProtoMessage
    {
        public List<ProtoPairObj> prop_map;
    }
    /// <summary>
    /// Proto81400701 holds label_id, left_time and operate.
    /// </summary>
    public class Proto81400701 : ProtoMessage
    {
        public int label_id;
        public int left_time;
        public int operate;
    }
    public class Proto81400702 : ProtoMessage { }
    public class Proto81400901 : ProtoMessage
    {
        public List<ProtoDivineRecord> record_list;
    }
    public class Proto81400902 : ProtoMessage
    {
        public int left_time;
    }
    public class Proto81400911 : ProtoMessage { }
    public class Proto81400912 : ProtoMessage { }
    public class Proto81401001 : ProtoMessage { }
    public class Proto81401101 : ProtoMessage
    {
        public int sub_id;
        public int type;
    }
    public class Proto81401201 : ProtoMessage
    {
        public List<ProtoActivityInfo> activity_info;
    }
    /// <summary>
    /// qq is a long.
    /// </summary>
    public class Proto81401202 : ProtoMessage
    {
        public long qq;
    }
    public class Proto81401301 : ProtoMessage
    {
        public int award_num;
        public int left_time;
    }
    public class Proto81401401 : ProtoMessage { }
    public class Proto81401405 : ProtoMessage { }
    /// <summary>
    /// Proto81401406 holds two ints, awrds_num and enable, then a bool pop_up.
    /// </summary>
    public class Proto81401406 : ProtoMessage
    {
        public int awrds_num;
        public int enable;
        public bool pop_up;
    }
    /// <summary>
    /// record_list holds ProtoDailyRecord entries of five ints each.
    /// </summary>
    public class Proto81401407 : ProtoMessage
    {
        public List<ProtoDailyRecord> record_list;
    }
    public class Proto81401408 : ProtoMessage { }
    public class Proto81401501 : ProtoMessage
    {
        public int cd;
        public int pet_hp;
    }
    public class Proto81401511 : ProtoMessage { }
    public class Proto81401703 : ProtoMessage { }
    public class Proto81401705 : ProtoMessage { }
    public class Proto81401706 : ProtoMessage { }
    public class Proto81401751 : ProtoMessage { }
    public class Proto81401801 : ProtoMessage
    {
        public int is_start;
    }
    /// <summary>
    /// Proto81401803 holds reward_states (List&lt;int&gt;), show_icon and today_account.
    /// Proto81401804 keeps reward_states at 1 and adds two longs, target and total.
    /// </summary>
    public class Proto81401803 : ProtoMessage
    {
        public List<int> reward_states;
        public int show_icon;
        public int today_account;
    }
    public class Proto81401804 : ProtoMessage
    {
        public List<int> reward_states;
        public long target;
        public long total;
    }
    public class Proto81401805 : ProtoMessage
    {
        public int show;
    }
    public class Proto81401901 : ProtoMessage { }
    public class Proto81402301 : ProtoMessage { }
    /// <summary>
    /// MailAttach holds three ints and serves as the element type of Proto11400307.attach_list.
    /// </summary>
    public class MailAttach : ProtoMessage
    {
        public int mail_index;
        public int pack_amount;
        public int pack_index;
    }
    /// <summary>
    /// PActPanelInfo holds three ints followed by the string title at position 4.
    /// </summary>
    public class PActPanelInfo : ProtoMessage
    {
        public int act_index;
        public int priority;
        public int reward_count;
        public string title;
    }
    /// <summary>
    /// PActTypeItem has thirteen fields. reward_info (List&lt;PRewardItem&gt;) is 6, and
    /// second_sub, start_tick, stop_tick, sub_value, times and update_tick are longs at 7 and 9 to
    /// 13.
    /// </summary>
    public class PActTypeItem : ProtoMessage
    {
        public int act_index;
        public string content;
        public int first_type;
        public int priority;
        public int reward_count;
        public List<PRewardItem> reward_info;
        public long second_sub;
        public int second_type;
        public long start_tick;
        public long stop_tick;
        public long sub_value;
        public long times;
        public long update_tick;
    }
    public class PLvTaskItem : ProtoMessage
    {
        public int status;
        public int task_id;
        public int task_star;
    }
    /// <summary>
    /// PRewardItem has nine fields. ProtoActRoleReward declares the same ones minus role_id_name,
    /// so times is 9 here and 8 there.
    /// </summary>
    public class PRewardItem : ProtoMessage
    {
        public int arrive;
        public List<long> cond;
        public string content;
        public int draw_flag;
        public int drawed;
        public int index;
        public List<ProtoItem> reward_set;
        public List<ProtoPairLongString> role_id_name;
        public long times;
    }
    /// <summary>
    /// ProtoAIllusion holds id, last_sec and type as ints, unlock as a bool and unlock_type as an
    /// int.
    /// </summary>
    public class ProtoAIllusion : ProtoMessage
    {
        public int id;
        public int last_sec;
        public int type;
        public bool unlock;
        public int unlock_type;
    }
    /// <summary>
    /// ProtoAchieveDetail holds five ints: draw_status, is_done, progress, sub_id, type.
    /// </summary>
    public class ProtoAchieveDetail : ProtoMessage
    {
        public int draw_status;
        public int is_done;
        public int progress;
        public int sub_id;
        public int type;
    }
    public class ProtoActRewardItem : ProtoMessage { }
    /// <summary>
    /// ProtoActRewardNotify holds act_index as a List&lt;int&gt; and an int priority.
    /// </summary>
    public class ProtoActRewardNotify : ProtoMessage
    {
        public List<int> act_index;
        public int priority;
    }
    public class ProtoActRoleReward : ProtoMessage
    {
        public int arrive;
        public List<long> cond;
        public string content;
        public int draw_flag;
        public int drawed;
        public int index;
        public List<ProtoItem> reward_set;
        public long times;
    }
    /// <summary>
    /// ProtoActivityInfo holds ten ints from activity_id to vip_times.
    /// </summary>
    public class ProtoActivityInfo : ProtoMessage
    {
        public int activity_id;
        public int activity_state;
        public int condition_met;
        public int cycle_left;
        public int finish_times;
        public int icon_bling;
        public int left_time;
        public int rand_scene1;
        public int rand_scene2;
        public int vip_times;
    }
    /// <summary>
    /// ProtoAreaRecord leads with the string name, followed by five ints.
    /// </summary>
    public class ProtoAreaRecord : ProtoMessage
    {
        public string name;
        public int pass_time;
        public int rank;
        public int rank_change;
        public int state;
        public int type;
    }
    /// <summary>
    /// ProtoAreaRole has eleven fields: id (long) at 6, name (string) at 8, and the six
    /// ProtoRoleShape names interleaved among them by alphabetical order.
    /// </summary>
    public class ProtoAreaRole : ProtoMessage
    {
        public int career;
        public int clothes;
        public int fashion_clothes;
        public int fashion_weapon;
        public int force;
        public long id;
        public int level;
        public string name;
        public int rank;
        public int sex;
        public int weapon;
    }
    /// <summary>
    /// ProtoBaseBeastInfo has eight fields, with the long beast_id at 5 and the string beast_name
    /// at 6.
    /// </summary>
    public class ProtoBaseBeastInfo : ProtoMessage
    {
        public int ability;
        public int action_state;
        public int beast_force;
        public int beast_growth;
        public long beast_id;
        public string beast_name;
        public int beast_sort;
        public int guard;
    }
    public class ProtoBeast : ProtoMessage { }
    /// <summary>
    /// ProtoBeastSkill holds seven ints. It is the element type of several skill_set lists and the
    /// single skill_info of Proto81400111.
    /// </summary>
    public class ProtoBeastSkill : ProtoMessage
    {
        public int cur_exp;
        public int lock_state;
        public int quality;
        public int skill_id;
        public int skill_index;
        public int skill_level;
        public int transform;
    }
    public class ProtoBrocastRole : ProtoMessage
    {
        public long role_id;
        public string role_name;
    }
    public class ProtoBrotherInfo : ProtoMessage
    {
        public int emotion;
        public int online;
        public int role_career;
        public long role_id;
        public int role_level;
        public string role_name;
    }
    public class ProtoBrotherTask : ProtoMessage
    {
        public int finished_num;
        public List<int> finished_player;
        public int task_id;
    }
    /// <summary>
    /// ProtoBuffStatus holds buff_id (int), left_time (long) and values (List&lt;int&gt;), the list
    /// being null until assigned.
    /// </summary>
    public class ProtoBuffStatus : ProtoMessage
    {
        public int buff_id;
        public long left_time;
        public List<int> values;
    }
    /// <summary>
    /// ProtoCBRankRecord declares reward and score as uint, ranging from 0 to 4,294,967,295.
    /// Assigning a negative int requires an explicit cast, and the cast changes the value.
    /// </summary>
    public class ProtoCBRankRecord : ProtoMessage
    {
        public int rank;
        public uint reward;
        public long role_id;
        public string role_name;
        public uint score;
    }
    public class ProtoCBowlItemType : ProtoMessage
    {
        public int id;
        public int speed;
        public int value;
    }
    /// <summary>
    /// ProtoCQAttackerInfo has eight fields, with the long role_id at 4 and the string role_name at
    /// 6.
    /// </summary>
    public class ProtoCQAttackerInfo : ProtoMessage
    {
        public int order;
        public int role_career;
        public int role_force;
        public long role_id;
        public int role_level;
        public string role_name;
        public int status;
        public int vip_type;
    }
    public class ProtoCQRank : ProtoMessage
    {
        public int fight_time;
        public int rank;
        public long role_id;
        public string role_name;
        public int score;
    }
    /// <summary>
    /// ProtoChatInfo has ten fields. role_id (5), target_id (6) and voice_id (9) are long, and
    /// content (3) and name (4) are strings.
    /// </summary>
    public class ProtoChatInfo : ProtoMessage
    {
        public int career;
        public int channel;
        public string content;
        public string name;
        public long role_id;
        public long target_id;
        public int time;
        public int type;
        public long voice_id;
        public int voice_len;
    }
    /// <summary>
    /// ProtoCoord is two ints. It is used as a list element in step_list and as a single value in
    /// location, safe_point and born_point.
    /// </summary>
    public class ProtoCoord : ProtoMessage
    {
        public int pixel_x;
        public int pixel_y;
    }
    public class ProtoCopperBowlItem : ProtoMessage
    {
        public int box_x;
        public int goods_type;
        public int timeoffset;
    }
    /// <summary>
    /// ProtoCustomerSVCRecord has eight fields, with the long record_id at 3 and three strings:
    /// content 1, replay_content 6, title 8.
    /// </summary>
    public class ProtoCustomerSVCRecord : ProtoMessage
    {
        public string content;
        public int last_evaluate;
        public long record_id;
        public int record_status;
        public int record_type;
        public string replay_content;
        public int send_tick;
        public string title;
    }
    /// <summary>
    /// ProtoDRoadEvent holds a single ProtoItem item_vo followed by three ints.
    /// </summary>
    public class ProtoDRoadEvent : ProtoMessage
    {
        public ProtoItem item_vo;
        public int random_type;
        public int type;
        public int value;
    }
    public class ProtoDailyRecord : ProtoMessage
    {
        public int curr_value;
        public int has_reward;
        public int id;
        public int is_over;
        public int value;
    }
    public class ProtoDelItem : ProtoMessage
    {
        public int del_amount;
        public int del_index;
    }
    public class ProtoDivineRecord : ProtoMessage
    {
        public int item_amount;
        public int item_id;
        public long role_id;
        public string role_name;
    }
    /// <summary>
    /// ProtoEquip has seven fields. It is reached from ProtoItem.equipment and
    /// ProtoMarketItem.equip, and itself nests ProtoEquipPolish, so an item tree can run ProtoItem
    /// to ProtoEquip to ProtoEquipPolish to ProtoEquipPolishStruct to ProtoEquipPolishAttrInfo.
    /// </summary>
    public class ProtoEquip : ProtoMessage
    {
        public ProtoEquipPolish base_polish;
        public ProtoEquipPolishStruct extras_attr;
        public List<ProtoPairObj> jewel_lists;
        public int refine_level;
        public ProtoPairObj special_jewel;
        /// <summary>
        /// fashion_info and luck_value are declared after special_jewel, not in alphabetical place.
        /// Counting in declaration order they are 6 and 7, and special_jewel is 5.
        /// </summary>
        public ProtoFashionTipInfo fashion_info;
        public int luck_value;
    }
    /// <summary>
    /// ProtoEquipPolish holds batch_polish_info (List) 1, cur_polish_info 2, process_value 3 and
    /// single_polish_info 4. The three struct fields are null until built.
    /// </summary>
    public class ProtoEquipPolish : ProtoMessage
    {
        public List<ProtoEquipPolishStruct> batch_polish_info;
        public ProtoEquipPolishStruct cur_polish_info;
        public int process_value;
        public ProtoEquipPolishStruct single_polish_info;
    }
    /// <summary>
    /// ProtoEquipPolishAttrInfo holds five ints: attr_type, color, cur_value, lock_index,
    /// max_value.
    /// </summary>
    public class ProtoEquipPolishAttrInfo : ProtoMessage
    {
        public int attr_type;
        public int color;
        public int cur_value;
        public int lock_index;
        public int max_value;
    }
    public class ProtoEquipPolishStruct : ProtoMessage
    {
        public List<ProtoEquipPolishAttrInfo> equip_polish_info;
    }
    /// <summary>
    /// ProtoEscortMapItem holds a long id, a string name and three ints, type, x and y.
    /// </summary>
    public class ProtoEscortMapItem : ProtoMessage
    {
        public long id;
        public string name;
        public int type;
        public int x;
        public int y;
    }
    public class ProtoExpRestore : ProtoMessage
    {
        public int activity_id;
        public int free_exp;
        public int need_money;
        public int restore_count;
        public int total_exp;
    }
    public class ProtoFBReadyInfo : ProtoMessage
    {
        public bool is_ready;
        public long role_id;
    }
    public class ProtoFBUseTimes : ProtoMessage
    {
        public long role_id;
        public int use_times;
    }
    public class ProtoFairyAct : ProtoMessage { }
    public class ProtoFashion : ProtoMessage { }
    public class ProtoFashionInfo : ProtoMessage { }
    public class ProtoFashionTipInfo : ProtoMessage
    {
        public int left_sec;
        public int use_type;
    }
    /// <summary>
    /// ProtoFightInfo has seven fields, with the long attackor_id first and tips1 to tips3 at 3 to
    /// 5.
    /// </summary>
    public class ProtoFightInfo : ProtoMessage
    {
        public long attackor_id;
        public int skill_id;
        public int tips1;
        public int tips2;
        public int tips3;
        public int type;
        public int value;
    }
    public class ProtoFlaunt : ProtoMessage { }
    /// <summary>
    /// ProtoFriendInfo has sixteen fields, with longs league_id (6) and role_id (12) and the string
    /// name at 8.
    /// </summary>
    public class ProtoFriendInfo : ProtoMessage
    {
        public int career;
        public int distance;
        public int friend_type;
        public int intimacy;
        public int is_online;
        public long league_id;
        public int level;
        public string name;
        public int name_color;
        public int pixel_x;
        public int pixel_y;
        public long role_id;
        public int scene_id;
        public int sex;
        public int team_status;
        public int vip_status;
    }
    public class ProtoGateRole : ProtoMessage { }
    /// <summary>
    /// ProtoHookDetail holds five ints followed by three List&lt;int&gt; fields: auto_use_scroll 6,
    /// life_and_magic 7, transfer_hp 8.
    /// </summary>
    public class ProtoHookDetail : ProtoMessage
    {
        public int auto_avoid_boss;
        public int auto_buy_drug;
        public int auto_pick_up;
        public int auto_revive;
        public int auto_use_drug;
        public List<int> auto_use_scroll;
        public List<int> life_and_magic;
        public List<int> transfer_hp;
    }
    public class ProtoHookSkill : ProtoMessage { }
    /// <summary>
    /// ProtoItem has six fields. equipment at 3 is a ProtoEquip reference and stays null on a fresh
    /// instance until one is attached.
    /// </summary>
    public class ProtoItem : ProtoMessage
    {
        public int amount;
        public int bind;
        public ProtoEquip equipment;
        public int id;
        public int index;
        public int new_tag;
    }
    /// <summary>
    /// ProtoKiller has eight fields. kill_tick is a string, while the *_tick fields in other
    /// messages are ints or longs.
    /// </summary>
    public class ProtoKiller : ProtoMessage
    {
        public int fight_force;
        public int is_in_scene;
        public string kill_tick;
        public int kill_times;
        public long role_id;
        public int role_level;
        public string role_name;
        public int role_sex;
    }
    /// <summary>
    /// ProtoLMRole has six fields, with the long role_id at 5 and two strings, league_name 2 and
    /// role_name 6.
    /// </summary>
    public class ProtoLMRole : ProtoMessage
    {
        public int fight_score;
        public string league_name;
        public int rank_index;
        public int role_force;
        public long role_id;
        public string role_name;
    }
    public class ProtoLTItem : ProtoMessage
    {
        public int finish_num;
        public int mid;
        public int need_num;
        public int tid;
    }
    /// <summary>
    /// ProtoLWarItem has six fields with the long league_id at 4. It is the element type of several
    /// rank lists and of role_set in Proto50100644 and Proto80400355.
    /// </summary>
    public class ProtoLWarItem : ProtoMessage
    {
        public string item_name;
        public int item_rank;
        public int item_resource;
        public long league_id;
        public int pixel_x;
        public int pixel_y;
    }
    /// <summary>
    /// ProtoLeagueApply has eight fields, with the long role_index at 4 and the string role_name at
    /// 6.
    /// </summary>
    public class ProtoLeagueApply : ProtoMessage
    {
        public int online_flag;
        public int role_career;
        public int role_force;
        public long role_index;
        public int role_lvl;
        public string role_name;
        public int role_sex;
        public int vip_type;
    }
    public class ProtoLeagueFighter : ProtoMessage
    {
        public int role_level;
        public string role_name;
        public int role_sex;
    }
    /// <summary>
    /// ProtoLeagueItem has eight fields, with the long league_index at 4 and strings league_leader
    /// 5 and league_name 7.
    /// </summary>
    public class ProtoLeagueItem : ProtoMessage
    {
        public int apply_flag;
        public int current_count;
        public int league_force;
        public long league_index;
        public string league_leader;
        public int league_lvl;
        public string league_name;
        public int rank_index;
    }
    public class ProtoLeagueLog : ProtoMessage
    {
        public string log_content;
        public int log_tick;
    }
    /// <summary>
    /// ProtoLeagueMember has eight fields, with the long role_index at 5.
    /// </summary>
    public class ProtoLeagueMember : ProtoMessage
    {
        public int cur_contri;
        public int league_pos;
        public int left_time;
        public int role_force;
        public long role_index;
        public int role_lvl;
        public string role_name;
        public int total_contri;
    }
    public class ProtoLeagueShop : ProtoMessage
    {
        public int buy_num;
        public int item_id;
    }
    /// <summary>
    /// ProtoLeagueStoreApply leads with a long apply_id. ProtoLeagueStoreApplyHis has the other
    /// three fields without it.
    /// </summary>
    public class ProtoLeagueStoreApply : ProtoMessage
    {
        public long apply_id;
        public int item_id;
        public int item_num;
        public string role_name;
    }
    public class ProtoLeagueStoreApplyHis : ProtoMessage
    {
        public int item_id;
        public int item_num;
        public string role_name;
    }
    public class ProtoLimitTimeLabel : ProtoMessage
    {
        public int label_id;
        public int left_time;
    }
    public class ProtoLvlReward : ProtoMessage
    {
        public List<ProtoItem> items;
        public int level;
        public int validate;
    }
    public class ProtoMagicActBase : ProtoMessage { }
    /// <summary>
    /// ProtoMagicWeapon holds eight ints, naming its id magicweapon_id where messages like
    /// Proto51402503 use mw_id.
    /// </summary>
    public class ProtoMagicWeapon : ProtoMessage
    {
        public int activate_state;
        public int magicweapon_id;
        public int qua_star_grade;
        public int qua_star_progress;
        public int rank_star_grade;
        public int rank_star_progress;
        public int skill_id;
        public int skill_level;
    }
    public class ProtoMagicalInfo : ProtoMessage { }
    public class ProtoMagicalRecord : ProtoMessage { }
    /// <summary>
    /// ProtoMailInfo has eight fields, with the long mail_id at 4 and the strings mail_title 6 and
    /// role_name 8.
    /// </summary>
    public class ProtoMailInfo : ProtoMessage
    {
        public int has_attach;
        public int has_read;
        public int left_minute;
        public long mail_id;
        public int mail_time;
        public string mail_title;
        public int mail_type;
        public string role_name;
    }
    /// <summary>
    /// ProtoMallItem has nine fields: item_type_list (List&lt;int&gt;) at 4 and a single
    /// ProtoPairObj limit_condt at 5, both null until assigned.
    /// </summary>
    public class ProtoMallItem : ProtoMessage
    {
        public int cur_price;
        public int item_id;
        public int item_pos;
        public List<int> item_type_list;
        public ProtoPairObj limit_condt;
        public int limit_condt_type;
        public int money_type;
        public int prime_price;
        public int vip_price;
    }
    /// <summary>
    /// ProtoMallList holds item_list (List&lt;ProtoMallItem&gt;) and shop_type. It is the element
    /// type of Proto50100021.mall_list.
    /// </summary>
    public class ProtoMallList : ProtoMessage
    {
        public List<ProtoMallItem> item_list;
        public int shop_type;
    }
    /// <summary>
    /// ProtoMarLeague has six fields, with the long league_id at 3 and strings leader_name 1 and
    /// league_name 4.
    /// </summary>
    public class ProtoMarLeague : ProtoMessage
    {
        public string leader_name;
        public int league_force;
        public long league_id;
        public string league_name;
        public int league_score;
        public int rank;
    }
    /// <summary>
    /// ProtoMarketItem has seven fields with a ProtoEquip equip first, so every market entry can
    /// carry a full equipment tree.
    /// </summary>
    public class ProtoMarketItem : ProtoMessage
    {
        public ProtoEquip equip;
        public int item_amount;
        public int item_id;
        public int left_time;
        public int market_index;
        public int money_amount;
        public int money_type;
    }
    public class ProtoMediaGiftDef : ProtoMessage
    {
        public int count;
        public string desc;
        public int icon_id;
        public int id;
        public List<ProtoItem> items;
        public int left_times;
        public string name;
        public int type;
    }
    public class ProtoMilitaryExploits : ProtoMessage
    {
        public int loss_times;
        public int result;
        public string team_name;
        public int type;
        public int win_times;
    }
    /// <summary>
    /// ProtoMoney holds four ints in alphabetical order: bind_copper, bind_gold, copper, gold.
    /// </summary>
    public class ProtoMoney : ProtoMessage
    {
        public int bind_copper;
        public int bind_gold;
        public int copper;
        public int gold;
    }
    public class ProtoMonster : ProtoMessage
    {
        public int left_amount;
        public int sort;
    }
    public class ProtoMoverPos : ProtoMessage { }
    /// <summary>
    /// ProtoNearRole holds a single ProtoCoord location at 2 and a long role_id at 4.
    /// </summary>
    public class ProtoNearRole : ProtoMessage
    {
        public int level;
        public ProtoCoord location;
        public int name_color;
        public long role_id;
        public string role_name;
    }
    public class ProtoPackageItem : ProtoMessage
    {
        public int item_id;
        public int item_index;
        public int item_type;
    }
    public class ProtoPairLong : ProtoMessage { }
    /// <summary>
    /// ProtoPairLongString holds a long and two strings, data_string and league.
    /// </summary>
    public class ProtoPairLongString : ProtoMessage
    {
        public long data_int64;
        public string data_string;
        public string league;
    }
    public class ProtoPairObj : ProtoMessage
    {
        public int obj_id;
        public int obj_value;
    }
    /// <summary>
    /// ProtoPanicItem holds six ints from item_bind to price.
    /// </summary>
    public class ProtoPanicItem : ProtoMessage
    {
        public int item_bind;
        public int item_id;
        public int left_amount;
        public int left_buy_times;
        public int org_price;
        public int price;
    }
    /// <summary>
    /// ProtoPeakWarRank has six fields, with the long role_id at 5 and the string role_name at 6.
    /// </summary>
    public class ProtoPeakWarRank : ProtoMessage
    {
        public int exploit;
        public int floor;
        public int kill_amount;
        public int rank;
        public long role_id;
        public string role_name;
    }
    /// <summary>
    /// ProtoPromotTeam declares team_icon after team_name, so team_id is 5, team_name 6 and
    /// team_icon 7. ProtoTravelTeam declares team_icon before team_id.
    /// </summary>
    public class ProtoPromotTeam : ProtoMessage
    {
        public int is_bet;
        public int is_next_turns;
        public int is_promot_turns;
        public string server_prev;
        public long team_id;
        public string team_name;
        public int team_icon;
    }
    /// <summary>
    /// ProtoRankRecord is not in alphabetical order. display_content is 4 after rank_value 3, and
    /// additional_id (long) 1 and role_id (long) 6 bracket the rest.
    /// </summary>
    public class ProtoRankRecord : ProtoMessage
    {
        public long additional_id;
        public int cur_rank;
        public int rank_value;
        public string display_content;
        public int last_rank;
        public long role_id;
    }
    /// <summary>
    /// ProtoRechargeExtraAwarder holds two strings and a single ProtoRoleShape role_shape at 3.
    /// </summary>
    public class ProtoRechargeExtraAwarder : ProtoMessage
    {
        public string award_descrip;
        public string role_name;
        public ProtoRoleShape role_shape;
    }
    public class ProtoRechargeRank : ProtoMessage
    {
        public int award_money;
        public string player_name;
        public int which_range;
    }
    public class ProtoRefineSuit : ProtoMessage
    {
        public int is_activity;
    }
    /// <summary>
    /// ProtoRoleInfo holds role_force 1, role_id (long) 2, role_level 3 and role_name 4.
    /// </summary>
    public class ProtoRoleInfo : ProtoMessage
    {
        public int role_force;
        public long role_id;
        public int role_level;
        public string role_name;
    }
    /// <summary>
    /// ProtoRoleShape holds six ints: career, clothes, fashion_clothes, fashion_weapon, sex,
    /// weapon.
    /// </summary>
    public class ProtoRoleShape : ProtoMessage
    {
        public int career;
        public int clothes;
        public int fashion_clothes;
        public int fashion_weapon;
        public int sex;
        public int weapon;
    }
    /// <summary>
    /// ProtoRpmRoleInfo has five fields, with the long role_id at 4.
    /// </summary>
    public class ProtoRpmRoleInfo : ProtoMessage
    {
        public int career;
        public int force;
        public int level;
        public long role_id;
        public string role_name;
    }
    public class ProtoSMBattleRankRec : ProtoMessage { }
    /// <summary>
    /// ProtoSceneAddress declares domain last. Counting in declaration order it is field 4, after
    /// address 1, port 2 and scene_id 3, although it sorts first alphabetically.
    /// </summary>
    public class ProtoSceneAddress : ProtoMessage
    {
        public string address;
        public int port;
        public int scene_id;
        public string domain;
    }
    /// <summary>
    /// ProtoScriptChapter has six fields with the string first_name at 3.
    /// </summary>
    public class ProtoScriptChapter : ProtoMessage
    {
        public int best_tick;
        public int first_id;
        public string first_name;
        public int is_passed;
        public int is_started;
        public int start_level;
    }
    public class ProtoScriptClean : ProtoMessage { }
    /// <summary>
    /// ProtoScriptInfo holds six ints from is_open to star_level.
    /// </summary>
    public class ProtoScriptInfo : ProtoMessage
    {
        public int is_open;
        public int is_pass;
        public int left_buy_times;
        public int left_times;
        public int script_sort;
        public int star_level;
    }
    /// <summary>
    /// ProtoSellOut holds four ints: index, item_amount, item_bind, item_id.
    /// </summary>
    public class ProtoSellOut : ProtoMessage
    {
        public int index;
        public int item_amount;
        public int item_bind;
        public int item_id;
    }
    /// <summary>
    /// ProtoSevenRankItem has nine fields. item_rank at 3 is a long, and item_name 2 and name 4 are
    /// strings.
    /// </summary>
    public class ProtoSevenRankItem : ProtoMessage
    {
        public int difficuty;
        public string item_name;
        public long item_rank;
        public string name;
        public int pixel_x;
        public int pixel_y;
        public int rank_post;
        public int seven_type;
        public int use_time;
    }
    public class ProtoSevenShine : ProtoMessage { }
    /// <summary>
    /// ProtoShopItem has twelve fields, with need_item (List&lt;ProtoPairObj&gt;) at 10 and ints
    /// elsewhere.
    /// </summary>
    public class ProtoShopItem : ProtoMessage
    {
        public int ai_script_score;
        public int bind_status;
        public int buyed_amount;
        public int cur_money;
        public int exploit;
        public int item_id;
        public int item_pos;
        public int item_type;
        public int money_type;
        public List<ProtoPairObj> need_item;
        public int reputation;
        public int total_amount;
    }
    /// <summary>
    /// ProtoShoutDetail has six fields, with two nested references, item_tips (ProtoShoutItem) 1
    /// and role_info (ProtoBrocastRole) 3, and the string single_content at 4.
    /// </summary>
    public class ProtoShoutDetail : ProtoMessage
    {
        public ProtoShoutItem item_tips;
        public int parse_type;
        public ProtoBrocastRole role_info;
        public string single_content;
        public int single_id;
        public int single_value;
    }
    /// <summary>
    /// ProtoShoutItem declares item_id as a long, unlike most item_id fields here, and carries a
    /// byte[] msg at 5.
    /// </summary>
    public class ProtoShoutItem : ProtoMessage
    {
        public int color;
        public long item_id;
        public string item_name;
        public int item_num;
        public byte[] msg;
        public int type;
    }
    /// <summary>
    /// ProtoShusanBoss declares born_point after last_role_name, so counting in declaration order
    /// it is field 8, not the second place it would take alphabetically. aim_role (ProtoRoleInfo)
    /// is 1, and boss_id (long) 3 and last_role_id (long) 6 are longs.
    /// </summary>
    public class ProtoShusanBoss : ProtoMessage
    {
        public ProtoRoleInfo aim_role;
        public int born_time;
        public long boss_id;
        public int boss_sort;
        public int floor;
        public long last_role_id;
        public string last_role_name;
        public ProtoCoord born_point;
        public int is_pack_full;
        public int left_times;
        public int scene_id;
    }
    /// <summary>
    /// ProtoSkill holds skill_id and skill_level.
    /// </summary>
    public class ProtoSkill : ProtoMessage
    {
        public int skill_id;
        public int skill_level;
    }
    public class ProtoSkillCombine : ProtoMessage { }
    /// <summary>
    /// ProtoSkillTarget holds a single long target_id.
    /// </summary>
    public class ProtoSkillTarget : ProtoMessage
    {
        public long target_id;
    }
    public class ProtoStatus : ProtoMessage
    {
        public int value1;
    }
    /// <summary>
    /// ProtoSuit holds seven ints from color to upper_is_suit.
    /// </summary>
    public class ProtoSuit : ProtoMessage
    {
        public int color;
        public int count;
        public int is_active;
        public int is_min_level;
        public int level;
        public int suit_type;
        public int upper_is_suit;
    }
    public class ProtoSyncLeague : ProtoMessage { }
    /// <summary>
    /// ProtoSysSetting holds twenty-two ints, from auto_adjust_express 1 to volume 22. The on/off
    /// style entries such as shield_map are ints, not bools.
    /// </summary>
    public class ProtoSysSetting : ProtoMessage
    {
        public int auto_adjust_express;
        public int effect_volume;
        public int fluency;
        public int game_express;
        public int music;
        public int shield_all_player;
        public int shield_effect;
        public int shield_intensify_ring;
        public int shield_map;
        public int shield_monster_name;
        public int shield_pet;
        public int shield_role_title;
        public int shield_self_effect;
        public int shield_talisman;
        public int shield_tool_name;
        public int shield_wing;
        public int show_attack;
        public int show_five_player;
        public int show_ten_player;
        public int show_twenty_player;
        public int sound_effect;
        public int volume;
    }
    /// <summary>
    /// ProtoTaskCond holds final_value, index and value.
    /// </summary>
    public class ProtoTaskCond : ProtoMessage
    {
        public int final_value;
        public int index;
        public int value;
    }
    /// <summary>
    /// ProtoTaskInfo holds cond_list (List&lt;ProtoTaskCond&gt;) 1, status 2, task_id 3, type 4.
    /// </summary>
    public class ProtoTaskInfo : ProtoMessage
    {
        public List<ProtoTaskCond> cond_list;
        public int status;
        public int task_id;
        public int type;
    }
    /// <summary>
    /// ProtoTeamer has seven fields, with the long role_id at 4 and the string role_name at 6. It
    /// overlaps ProtoLeagueApply in most names.
    /// </summary>
    public class ProtoTeamer : ProtoMessage
    {
        public int online_flag;
        public int role_career;
        public int role_force;
        public long role_id;
        public int role_level;
        public string role_name;
        public int role_sex;
    }
    public class ProtoThreeObj : ProtoMessage { }
    public class ProtoTravPeakWorth : ProtoMessage
    {
        public int rank;
        public int team_force;
        public string team_name;
        public int worth;
    }
    /// <summary>
    /// ProtoTravelPeakBet holds copper, promot_turns and state as ints and the string team_name at
    /// 4.
    /// </summary>
    public class ProtoTravelPeakBet : ProtoMessage
    {
        public int copper;
        public int promot_turns;
        public int state;
        public string team_name;
    }
    /// <summary>
    /// ProtoTravelTeam has eight fields: leader_name 2, server_name 3, team_id (long) 6, team_name
    /// 7, teamer_amount 8.
    /// </summary>
    public class ProtoTravelTeam : ProtoMessage
    {
        public int is_apply;
        public string leader_name;
        public string server_name;
        public int team_force;
        public int team_icon;
        public long team_id;
        public string team_name;
        public int teamer_amount;
    }
    /// <summary>
    /// ProtoTravelTeamer has seven fields, with the long role_id at 4 and the string role_name at
    /// 5.
    /// </summary>
    public class ProtoTravelTeamer : ProtoMessage
    {
        public int left_blood;
        public int left_magic;
        public int role_career;
        public long role_id;
        public string role_name;
        public int total_blood;
        public int total_magic;
    }
    public class ProtoTreasure : ProtoMessage { }
    /// <summary>
    /// ProtoTrialTask has five fields with a single ProtoMoney at 3.
    /// </summary>
    public class ProtoTrialTask : ProtoMessage
    {
        public int award_exp;
        public int final_value;
        public ProtoMoney money;
        public int status;
        public int task_id;
    }
    /// <summary>
    /// ProtoVipGift holds isHasGift, item_list (List&lt;ProtoItem&gt;) and vip_type. isHasGift and
    /// Proto51400804's isHaveGift are distinct identifiers.
    /// </summary>
    public class ProtoVipGift : ProtoMessage
    {
        public int isHasGift;
        public List<ProtoItem> item_list;
        public int vip_type;
    }
    public class ProtoVipTimeTipInfo : ProtoMessage { }
    public class ProtoWarItem : ProtoMessage { }
    /// <summary>
    /// ProtoWeddingDetail has nine fields with three longs: partner_1_id 3, partner_2_id 6 and
    /// wedding_id 9.
    /// </summary>
    public class ProtoWeddingDetail : ProtoMessage
    {
        public int can_pray;
        public int intimacy;
        public long partner_1_id;
        public string partner_1_name;
        public int partner_1_sex;
        public long partner_2_id;
        public string partner_2_name;
        public int partner_2_sex;
        public long wedding_id;
    }
    /// <summary>
    /// ProtoWeddingIcon holds two long and string pairs: wedding_partner_id and name, and
    /// wedding_req_id and name.
    /// </summary>
    public class ProtoWeddingIcon : ProtoMessage
    {
        public long wedding_partner_id;
        public string wedding_partner_name;
        public long wedding_req_id;
        public string wedding_req_name;
    }
    /// <summary>
    /// ProtoWing holds three ints: wing_id, wing_level, wing_process.
    /// </summary>
    public class ProtoWing : ProtoMessage
    {
        public int wing_id;
        public int wing_level;
        public int wing_process;
    }
    public class ProtoWorldBossRank : ProtoMessage { }
    public class STHistoryRankUnit : ProtoMessage { }
    public class SecretTShopItem : ProtoMessage { }
    /// <summary>
    /// SkillStatusItem has the same single int value1 as ProtoStatus, yet the two types are not
    /// interchangeable.
    /// </summary>
    public class SkillStatusItem : ProtoMessage
    {
        public int value1;
    }
    public class StRankUnit : ProtoMessage { }
    /// <summary>
    /// TipsItem holds six ints: amount, extra_1, id, is_special, type, vip_type.
    /// </summary>
    public class TipsItem : ProtoMessage
    {
        public int amount;
        public int extra_1;
        public int id;
        public int is_special;
        public int type;
        public int vip_type;
    }
    public class WorldBossRank : ProtoMessage { }
}

// Pushes that the game names without "using Proto" (PeakVsEliminatePanel, PeakVsPromotPanel).
public class Proto80101506 : Proto.ProtoMessage
{
    /// <summary>
    /// Proto80101506 lives in the global namespace, so it names its base as Proto.ProtoMessage.
    /// Code inside namespace Proto can still refer to it unqualified, because name lookup reaches
    /// the global namespace. Fields run knock_loss_times 1, knock_max_loss 2, left_tick 3.
    /// </summary>
    public int knock_loss_times;
    public int knock_max_loss;
    /// <summary>
    /// left_tick is a long here, while Proto80101507 declares left_tick as an int. Copying this
    /// value there needs an explicit cast.
    /// </summary>
    public long left_tick;
}
public class Proto80101507 : Proto.ProtoMessage
{
    /// <summary>
    /// Proto80101507 also sits outside namespace Proto. Its four ints run is_start 1, left_tick 2,
    /// promot_turns 3, stop_turns 4.
    /// </summary>
    public int is_start;
    public int left_tick;
    public int promot_turns;
    public int stop_turns;
}
