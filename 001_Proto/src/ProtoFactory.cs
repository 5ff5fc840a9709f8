/*
 * Builds one object pool per message type name, sorts the names, and finds them by binary search,
 * so that instances can be taken from and returned to the right pool by name alone. Instance()
 * creates one shared factory and runs Init. Init fills a dictionary, copies its keys into a sorted
 * array, and lays the pools out in a second array at the same indices. find_key_index searches the
 * sorted names, and create_instance and recycle_instance use the index it returns to reach the
 * pool. Serialize and Deserialize pair a pooled writer or reader stream with a MemoryStream and
 * let the message write or read itself; Deserialize first draws the message from its type's pool.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    /// <summary>
    /// Holds the name-to-pool table and three further pools (writers, readers, blocks) shared by
    /// whoever reaches the factory through Instance(). None of the lookup members work until Init
    /// has filled the two sorted arrays.
    /// </summary>
    public class ProtoFactory
    {
        /// <summary>
        /// Type names in ascending order, as Array.Sort leaves them; find_key_index depends on this
        /// order. Both the sort and string.Compare use the current culture's default string
        /// comparison. If one of them is switched to ordinal or another culture without the other,
        /// the binary search can miss names that are present.
        /// </summary>
        private string[] m_sort_key_list;
        /// <summary>
        /// Parallel to m_sort_key_list: the pool at index k belongs to the name at index k. Both
        /// arrays are written only in Init and always have the same length, dict.Count.
        /// </summary>
        private IPool[]  m_sort_pool_list;

        /// <summary>
        /// The single factory returned by Instance(); it stays null until the first call.
        /// </summary>
        private static ProtoFactory _instance;
        /// <summary>
        /// Creates the factory on the first call and returns the same object on every later call.
        /// Nothing here takes a lock, so the first call decides which object all callers share.
        /// </summary>
        public static  ProtoFactory Instance()
        {
            if (_instance == null)
            {
                _instance = new ProtoFactory();
                // _instance is assigned before Init runs. If Init throws (for example on a
                // duplicate key in dict.Add), the field still holds a factory whose sorted arrays
                // are null. Later calls return that object without retrying, and find_key_index
                // then throws NullReferenceException on m_sort_key_list.Length.
                _instance.Init();
            }
            return _instance;
        }

        /// <summary>
        /// Rebuilds the lookup tables from scratch. Every call creates new ObjectPool objects, so
        /// calling it again drops whatever the previous pools held and points both arrays at the
        /// new ones. The writer, reader and block pools are field initialisers and are not touched
        /// here.
        /// </summary>
        public void Init()
        {
            // 1023 is only the starting capacity. The Add calls below register 1064 names, more
            // than that, so the dictionary grows while they run; this costs allocation only and
            // does not change the result.
            Dictionary<string, IPool> dict = new Dictionary<string, IPool> (1023);
                        		    // Each line maps a string key to a pool for one type, and the
                        		    // key must be spelled exactly like the type's Name. The
                        		    // Type-based Deserialize overload looks pools up by type.Name,
                        		    // so a key that differs, even in case, is never found that
                        		    // way. Dictionary.Add throws ArgumentException on a repeated
                        		    // key, which aborts Init partway through.
                        		    dict.Add("Proto51401705", new ObjectPool<Proto51401705>());
				    dict.Add("Proto80400803", new ObjectPool<Proto80400803>());
				    dict.Add("Proto80400802", new ObjectPool<Proto80400802>());
				    dict.Add("Proto80400801", new ObjectPool<Proto80400801>());
				    dict.Add("Proto10400909", new ObjectPool<Proto10400909>());
				    dict.Add("Proto10400908", new ObjectPool<Proto10400908>());
				    dict.Add("Proto10400905", new ObjectPool<Proto10400905>());
				    dict.Add("Proto10400906", new ObjectPool<Proto10400906>());
				    dict.Add("Proto10400901", new ObjectPool<Proto10400901>());
				    dict.Add("Proto50101301", new ObjectPool<Proto50101301>());
				    dict.Add("Proto50100902", new ObjectPool<Proto50100902>());
				    dict.Add("Proto50100903", new ObjectPool<Proto50100903>());
				    dict.Add("Proto51401431", new ObjectPool<Proto51401431>());
				    dict.Add("Proto50100901", new ObjectPool<Proto50100901>());
				    dict.Add("Proto50100906", new ObjectPool<Proto50100906>());
				    // Keys are not required to follow the Proto-plus-digits pattern. Names like
				    // this one and MailAttach below go through the same sort and binary search as
				    // every other key, because only the string itself matters.
				    dict.Add("ProtoTeamer", new ObjectPool<ProtoTeamer>());
				    // Whether create_instance can return this entry depends on its type:
				    // create_instance casts the popped object with "as ProtoMessage". A registered
				    // type that does not derive from ProtoMessage comes back as null from that
				    // method, but recycle_instance still accepts it.
				    dict.Add("MailAttach", new ObjectPool<MailAttach>());
				    dict.Add("ProtoTravPeakWorth", new ObjectPool<ProtoTravPeakWorth>());
				    dict.Add("Proto10100802", new ObjectPool<Proto10100802>());
				    dict.Add("Proto80101102", new ObjectPool<Proto80101102>());
				    dict.Add("Proto80101101", new ObjectPool<Proto80101101>());
				    dict.Add("Proto10101406", new ObjectPool<Proto10101406>());
				    dict.Add("Proto80400246", new ObjectPool<Proto80400246>());
				    dict.Add("Proto80400241", new ObjectPool<Proto80400241>());
				    dict.Add("ProtoScriptClean", new ObjectPool<ProtoScriptClean>());
				    dict.Add("Proto81401501", new ObjectPool<Proto81401501>());
				    dict.Add("Proto10101403", new ObjectPool<Proto10101403>());
				    dict.Add("Proto11400904", new ObjectPool<Proto11400904>());
				    dict.Add("Proto80400405", new ObjectPool<Proto80400405>());
				    dict.Add("Proto11400903", new ObjectPool<Proto11400903>());
				    dict.Add("Proto51402904", new ObjectPool<Proto51402904>());
				    // The position of a line in this list has no effect on lookups. Init sorts the
				    // keys afterwards, so a new entry can go anywhere between the dictionary's
				    // creation and the copy into the arrays.
				    dict.Add("ProtoActRoleReward", new ObjectPool<ProtoActRoleReward>());
				    dict.Add("ProtoAIllusion", new ObjectPool<ProtoAIllusion>());
				    dict.Add("Proto51401706", new ObjectPool<Proto51401706>());
				    dict.Add("Proto11400412", new ObjectPool<Proto11400412>());
				    dict.Add("Proto11400413", new ObjectPool<Proto11400413>());
				    dict.Add("Proto11400411", new ObjectPool<Proto11400411>());
				    dict.Add("Proto51401506", new ObjectPool<Proto51401506>());
				    dict.Add("Proto51401505", new ObjectPool<Proto51401505>());
				    dict.Add("Proto51401504", new ObjectPool<Proto51401504>());
				    dict.Add("Proto51401503", new ObjectPool<Proto51401503>());
				    dict.Add("Proto51401502", new ObjectPool<Proto51401502>());
				    dict.Add("Proto51401501", new ObjectPool<Proto51401501>());
				    dict.Add("Proto10100414", new ObjectPool<Proto10100414>());
				    dict.Add("Proto80101409", new ObjectPool<Proto80101409>());
				    dict.Add("Proto80101408", new ObjectPool<Proto80101408>());
				    dict.Add("Proto50401204", new ObjectPool<Proto50401204>());
				    dict.Add("Proto80101403", new ObjectPool<Proto80101403>());
				    dict.Add("Proto80101401", new ObjectPool<Proto80101401>());
				    dict.Add("Proto80101407", new ObjectPool<Proto80101407>());
				    dict.Add("ProtoMagicActBase", new ObjectPool<ProtoMagicActBase>());
				    dict.Add("Proto80101405", new ObjectPool<Proto80101405>());
				    dict.Add("Proto80101404", new ObjectPool<Proto80101404>());
				    dict.Add("Proto50100155", new ObjectPool<Proto50100155>());
				    dict.Add("Proto50100154", new ObjectPool<Proto50100154>());
				    dict.Add("Proto50100157", new ObjectPool<Proto50100157>());
				    dict.Add("Proto50100404", new ObjectPool<Proto50100404>());
				    dict.Add("Proto50100151", new ObjectPool<Proto50100151>());
				    dict.Add("Proto50100150", new ObjectPool<Proto50100150>());
				    dict.Add("Proto50100153", new ObjectPool<Proto50100153>());
				    dict.Add("Proto50101407", new ObjectPool<Proto50101407>());
				    dict.Add("Proto50401201", new ObjectPool<Proto50401201>());
				    dict.Add("Proto11401413", new ObjectPool<Proto11401413>());
				    dict.Add("Proto11401412", new ObjectPool<Proto11401412>());
				    dict.Add("Proto11401414", new ObjectPool<Proto11401414>());
				    dict.Add("Proto50100408", new ObjectPool<Proto50100408>());
				    dict.Add("Proto50400316", new ObjectPool<Proto50400316>());
				    dict.Add("Proto80400383", new ObjectPool<Proto80400383>());
				    dict.Add("Proto50400311", new ObjectPool<Proto50400311>());
				    dict.Add("ProtoTravelTeam", new ObjectPool<ProtoTravelTeam>());
				    dict.Add("Proto50400708", new ObjectPool<Proto50400708>());
				    dict.Add("Proto50400706", new ObjectPool<Proto50400706>());
				    dict.Add("Proto10100804", new ObjectPool<Proto10100804>());
				    dict.Add("Proto50400318", new ObjectPool<Proto50400318>());
				    dict.Add("Proto50400702", new ObjectPool<Proto50400702>());
				    dict.Add("Proto50400701", new ObjectPool<Proto50400701>());
				    dict.Add("Proto11402303", new ObjectPool<Proto11402303>());
				    dict.Add("Proto11400306", new ObjectPool<Proto11400306>());
				    dict.Add("Proto11400307", new ObjectPool<Proto11400307>());
				    dict.Add("Proto11400304", new ObjectPool<Proto11400304>());
				    dict.Add("Proto51402501", new ObjectPool<Proto51402501>());
				    dict.Add("Proto11400302", new ObjectPool<Proto11400302>());
				    dict.Add("Proto51400414", new ObjectPool<Proto51400414>());
				    dict.Add("Proto11400301", new ObjectPool<Proto11400301>());
				    dict.Add("ProtoExpRestore", new ObjectPool<ProtoExpRestore>());
				    dict.Add("Proto10100645", new ObjectPool<Proto10100645>());
				    dict.Add("Proto51400657", new ObjectPool<Proto51400657>());
				    dict.Add("Proto10100628", new ObjectPool<Proto10100628>());
				    dict.Add("Proto10100625", new ObjectPool<Proto10100625>());
				    dict.Add("Proto10100624", new ObjectPool<Proto10100624>());
				    dict.Add("Proto80400359", new ObjectPool<Proto80400359>());
				    dict.Add("Proto10100621", new ObjectPool<Proto10100621>());
				    dict.Add("Proto10100620", new ObjectPool<Proto10100620>());
				    dict.Add("Proto11400910", new ObjectPool<Proto11400910>());
				    dict.Add("ProtoLTItem", new ObjectPool<ProtoLTItem>());
				    dict.Add("Proto51401432", new ObjectPool<Proto51401432>());
				    dict.Add("ProtoFashionInfo", new ObjectPool<ProtoFashionInfo>());
				    dict.Add("Proto10401403", new ObjectPool<Proto10401403>());
				    // Digits in a name are compared as characters, not as numbers. For example,
				    // "Proto10001" sorts before "Proto1049" because at the sixth character '0'
				    // comes before '4', although 10001 is the larger number. The binary search
				    // uses the same comparison, so this order is exactly what it expects.
				    dict.Add("Proto1049", new ObjectPool<Proto1049>());
				    dict.Add("ProtoSceneAddress", new ObjectPool<ProtoSceneAddress>());
				    dict.Add("Proto80400919", new ObjectPool<Proto80400919>());
				    dict.Add("Proto50600102", new ObjectPool<Proto50600102>());
				    dict.Add("Proto50600101", new ObjectPool<Proto50600101>());
				    dict.Add("Proto51401203", new ObjectPool<Proto51401203>());
				    dict.Add("Proto50600105", new ObjectPool<Proto50600105>());
				    dict.Add("Proto51401207", new ObjectPool<Proto51401207>());
				    dict.Add("Proto51401208", new ObjectPool<Proto51401208>());
				    dict.Add("Proto80400404", new ObjectPool<Proto80400404>());
				    dict.Add("ProtoFashionTipInfo", new ObjectPool<ProtoFashionTipInfo>());
				    dict.Add("Proto80401412", new ObjectPool<Proto80401412>());
				    dict.Add("Proto51400302", new ObjectPool<Proto51400302>());
				    dict.Add("Proto51402205", new ObjectPool<Proto51402205>());
				    dict.Add("Proto51400301", new ObjectPool<Proto51400301>());
				    dict.Add("ProtoDelItem", new ObjectPool<ProtoDelItem>());
				    dict.Add("Proto80401411", new ObjectPool<Proto80401411>());
				    dict.Add("Proto10101202", new ObjectPool<Proto10101202>());
				    dict.Add("Proto10101203", new ObjectPool<Proto10101203>());
				    dict.Add("Proto10101201", new ObjectPool<Proto10101201>());
				    dict.Add("Proto11402401", new ObjectPool<Proto11402401>());
				    dict.Add("Proto10101204", new ObjectPool<Proto10101204>());
				    dict.Add("Proto10400937", new ObjectPool<Proto10400937>());
				    dict.Add("Proto80401501", new ObjectPool<Proto80401501>());
				    dict.Add("ProtoBuffStatus", new ObjectPool<ProtoBuffStatus>());
				    dict.Add("Proto51402201", new ObjectPool<Proto51402201>());
				    dict.Add("Proto51402505", new ObjectPool<Proto51402505>());
				    dict.Add("Proto50100012", new ObjectPool<Proto50100012>());
				    dict.Add("Proto80100404", new ObjectPool<Proto80100404>());
				    dict.Add("Proto50400002", new ObjectPool<Proto50400002>());
				    dict.Add("Proto50400003", new ObjectPool<Proto50400003>());
				    dict.Add("Proto80100401", new ObjectPool<Proto80100401>());
				    dict.Add("Proto80100402", new ObjectPool<Proto80100402>());
				    dict.Add("Proto80100403", new ObjectPool<Proto80100403>());
				    dict.Add("Proto80400243", new ObjectPool<Proto80400243>());
				    dict.Add("Proto11400603", new ObjectPool<Proto11400603>());
				    dict.Add("Proto11400602", new ObjectPool<Proto11400602>());
				    dict.Add("Proto11400601", new ObjectPool<Proto11400601>());
				    dict.Add("Proto11400600", new ObjectPool<Proto11400600>());
				    dict.Add("Proto11400607", new ObjectPool<Proto11400607>());
				    dict.Add("ProtoCQAttackerInfo", new ObjectPool<ProtoCQAttackerInfo>());
				    dict.Add("Proto11400605", new ObjectPool<Proto11400605>());
				    dict.Add("Proto11400604", new ObjectPool<Proto11400604>());
				    dict.Add("Proto11400609", new ObjectPool<Proto11400609>());
				    dict.Add("Proto50100802", new ObjectPool<Proto50100802>());
				    dict.Add("Proto11400010", new ObjectPool<Proto11400010>());
				    dict.Add("Proto11402504", new ObjectPool<Proto11402504>());
				    dict.Add("Proto11402505", new ObjectPool<Proto11402505>());
				    dict.Add("Proto11402502", new ObjectPool<Proto11402502>());
				    dict.Add("Proto11402503", new ObjectPool<Proto11402503>());
				    dict.Add("Proto80400201", new ObjectPool<Proto80400201>());
				    dict.Add("Proto51401821", new ObjectPool<Proto51401821>());
				    dict.Add("Proto80400203", new ObjectPool<Proto80400203>());
				    dict.Add("Proto80400202", new ObjectPool<Proto80400202>());
				    dict.Add("Proto80400205", new ObjectPool<Proto80400205>());
				    dict.Add("Proto80400207", new ObjectPool<Proto80400207>());
				    dict.Add("Proto80400206", new ObjectPool<Proto80400206>());
				    dict.Add("Proto80400209", new ObjectPool<Proto80400209>());
				    dict.Add("Proto80400208", new ObjectPool<Proto80400208>());
				    dict.Add("Proto51401801", new ObjectPool<Proto51401801>());
				    dict.Add("Proto51400401", new ObjectPool<Proto51400401>());
				    dict.Add("Proto10401522", new ObjectPool<Proto10401522>());
				    dict.Add("Proto51400402", new ObjectPool<Proto51400402>());
				    dict.Add("Proto50400912", new ObjectPool<Proto50400912>());
				    dict.Add("Proto50400913", new ObjectPool<Proto50400913>());
				    dict.Add("Proto50400910", new ObjectPool<Proto50400910>());
				    dict.Add("Proto10100310", new ObjectPool<Proto10100310>());
				    dict.Add("Proto50400916", new ObjectPool<Proto50400916>());
				    dict.Add("Proto50400914", new ObjectPool<Proto50400914>());
				    dict.Add("Proto11400004", new ObjectPool<Proto11400004>());
				    dict.Add("Proto50400918", new ObjectPool<Proto50400918>());
				    dict.Add("Proto50400919", new ObjectPool<Proto50400919>());
				    dict.Add("Proto11400007", new ObjectPool<Proto11400007>());
				    dict.Add("Proto81400902", new ObjectPool<Proto81400902>());
				    dict.Add("Proto81400901", new ObjectPool<Proto81400901>());
				    dict.Add("Proto11400519", new ObjectPool<Proto11400519>());
				    dict.Add("Proto10100161", new ObjectPool<Proto10100161>());
				    dict.Add("ProtoActRewardItem", new ObjectPool<ProtoActRewardItem>());
				    dict.Add("Proto11400516", new ObjectPool<Proto11400516>());
				    dict.Add("Proto80400247", new ObjectPool<Proto80400247>());
				    dict.Add("Proto11400511", new ObjectPool<Proto11400511>());
				    dict.Add("Proto11400510", new ObjectPool<Proto11400510>());
				    dict.Add("Proto51400153", new ObjectPool<Proto51400153>());
				    dict.Add("Proto51400152", new ObjectPool<Proto51400152>());
				    dict.Add("Proto10400316", new ObjectPool<Proto10400316>());
				    // Case matters to lookups: string.Compare(string, string) is case-sensitive,
				    // so a caller asking for "strankunit" gets -1 even though "StRankUnit" is
				    // registered here.
				    dict.Add("StRankUnit", new ObjectPool<StRankUnit>());
				    dict.Add("Proto10400318", new ObjectPool<Proto10400318>());
				    dict.Add("Proto81400107", new ObjectPool<Proto81400107>());
				    dict.Add("Proto10100416", new ObjectPool<Proto10100416>());
				    dict.Add("Proto81400302", new ObjectPool<Proto81400302>());
				    dict.Add("Proto10100410", new ObjectPool<Proto10100410>());
				    dict.Add("Proto80400108", new ObjectPool<Proto80400108>());
				    dict.Add("Proto10100413", new ObjectPool<Proto10100413>());
				    dict.Add("ProtoMilitaryExploits", new ObjectPool<ProtoMilitaryExploits>());
				    dict.Add("Proto10101402", new ObjectPool<Proto10101402>());
				    dict.Add("Proto50101202", new ObjectPool<Proto50101202>());
				    dict.Add("Proto80400242", new ObjectPool<Proto80400242>());
				    dict.Add("ProtoSellOut", new ObjectPool<ProtoSellOut>());
				    dict.Add("Proto51400908", new ObjectPool<Proto51400908>());
				    dict.Add("Proto51400909", new ObjectPool<Proto51400909>());
				    dict.Add("Proto51402102", new ObjectPool<Proto51402102>());
				    dict.Add("ProtoFriendInfo", new ObjectPool<ProtoFriendInfo>());
				    dict.Add("Proto51400901", new ObjectPool<Proto51400901>());
				    dict.Add("Proto51400902", new ObjectPool<Proto51400902>());
				    dict.Add("Proto51400903", new ObjectPool<Proto51400903>());
				    dict.Add("Proto51400904", new ObjectPool<Proto51400904>());
				    dict.Add("Proto51400905", new ObjectPool<Proto51400905>());
				    dict.Add("ProtoCopperBowlItem", new ObjectPool<ProtoCopperBowlItem>());
				    dict.Add("Proto11402001", new ObjectPool<Proto11402001>());
				    dict.Add("Proto80400109", new ObjectPool<Proto80400109>());
				    dict.Add("Proto50403004", new ObjectPool<Proto50403004>());
				    dict.Add("Proto80400102", new ObjectPool<Proto80400102>());
				    dict.Add("Proto80400103", new ObjectPool<Proto80400103>());
				    dict.Add("Proto80400100", new ObjectPool<Proto80400100>());
				    dict.Add("Proto80400101", new ObjectPool<Proto80400101>());
				    dict.Add("Proto80400106", new ObjectPool<Proto80400106>());
				    dict.Add("Proto80400107", new ObjectPool<Proto80400107>());
				    dict.Add("Proto80400104", new ObjectPool<Proto80400104>());
				    dict.Add("Proto80400105", new ObjectPool<Proto80400105>());
				    dict.Add("Proto51400704", new ObjectPool<Proto51400704>());
				    dict.Add("Proto51400702", new ObjectPool<Proto51400702>());
				    dict.Add("Proto51400703", new ObjectPool<Proto51400703>());
				    dict.Add("Proto51400701", new ObjectPool<Proto51400701>());
				    dict.Add("ProtoTaskInfo", new ObjectPool<ProtoTaskInfo>());
				    dict.Add("Proto10400005", new ObjectPool<Proto10400005>());
				    dict.Add("Proto10400006", new ObjectPool<Proto10400006>());
				    dict.Add("Proto11400349", new ObjectPool<Proto11400349>());
				    dict.Add("Proto10400002", new ObjectPool<Proto10400002>());
				    dict.Add("Proto10400003", new ObjectPool<Proto10400003>());
				    dict.Add("ProtoAreaRole", new ObjectPool<ProtoAreaRole>());
				    dict.Add("ProtoTreasure", new ObjectPool<ProtoTreasure>());
				    dict.Add("ProtoFBReadyInfo", new ObjectPool<ProtoFBReadyInfo>());
				    dict.Add("Proto10100701", new ObjectPool<Proto10100701>());
				    dict.Add("Proto10100702", new ObjectPool<Proto10100702>());
				    dict.Add("ProtoHookDetail", new ObjectPool<ProtoHookDetail>());
				    dict.Add("Proto50100025", new ObjectPool<Proto50100025>());
				    dict.Add("Proto50100024", new ObjectPool<Proto50100024>());
				    dict.Add("Proto50100021", new ObjectPool<Proto50100021>());
				    dict.Add("ProtoScriptInfo", new ObjectPool<ProtoScriptInfo>());
				    dict.Add("ProtoTravelPeakBet", new ObjectPool<ProtoTravelPeakBet>());
				    dict.Add("Proto81401511", new ObjectPool<Proto81401511>());
				    dict.Add("Proto81402301", new ObjectPool<Proto81402301>());
				    dict.Add("Proto50401102", new ObjectPool<Proto50401102>());
				    dict.Add("Proto50401103", new ObjectPool<Proto50401103>());
				    dict.Add("Proto50400325", new ObjectPool<Proto50400325>());
				    dict.Add("Proto50400323", new ObjectPool<Proto50400323>());
				    dict.Add("Proto50400322", new ObjectPool<Proto50400322>());
				    dict.Add("Proto80100108", new ObjectPool<Proto80100108>());
				    dict.Add("Proto10600104", new ObjectPool<Proto10600104>());
				    dict.Add("Proto80100101", new ObjectPool<Proto80100101>());
				    dict.Add("Proto80100103", new ObjectPool<Proto80100103>());
				    dict.Add("Proto80100102", new ObjectPool<Proto80100102>());
				    dict.Add("Proto80100105", new ObjectPool<Proto80100105>());
				    dict.Add("Proto80100104", new ObjectPool<Proto80100104>());
				    dict.Add("Proto80100107", new ObjectPool<Proto80100107>());
				    dict.Add("Proto80400370", new ObjectPool<Proto80400370>());
				    dict.Add("Proto10400501", new ObjectPool<Proto10400501>());
				    dict.Add("Proto80400227", new ObjectPool<Proto80400227>());
				    dict.Add("Proto11402906", new ObjectPool<Proto11402906>());
				    dict.Add("Proto80400373", new ObjectPool<Proto80400373>());
				    dict.Add("Proto11402904", new ObjectPool<Proto11402904>());
				    dict.Add("Proto11402905", new ObjectPool<Proto11402905>());
				    dict.Add("Proto50401205", new ObjectPool<Proto50401205>());
				    dict.Add("Proto80400225", new ObjectPool<Proto80400225>());
				    dict.Add("Proto10101801", new ObjectPool<Proto10101801>());
				    dict.Add("Proto10101802", new ObjectPool<Proto10101802>());
				    dict.Add("Proto10401101", new ObjectPool<Proto10401101>());
				    dict.Add("Proto51400351", new ObjectPool<Proto51400351>());
				    dict.Add("Proto51402702", new ObjectPool<Proto51402702>());
				    dict.Add("Proto51402703", new ObjectPool<Proto51402703>());
				    dict.Add("Proto51402704", new ObjectPool<Proto51402704>());
				    dict.Add("Proto51402705", new ObjectPool<Proto51402705>());
				    dict.Add("Proto50100622", new ObjectPool<Proto50100622>());
				    dict.Add("Proto50100621", new ObjectPool<Proto50100621>());
				    dict.Add("Proto50100627", new ObjectPool<Proto50100627>());
				    dict.Add("Proto50100626", new ObjectPool<Proto50100626>());
				    // A key that is a prefix-free short name like this still needs its own line,
				    // with the generic argument naming the same type as the string.
				    // recycle_instance casts the stored pool to ObjectPool<T>, so a string that
				    // points at a pool of another type makes that cast yield null.
				    dict.Add("PActTypeItem", new ObjectPool<PActTypeItem>());
				    dict.Add("Proto50100624", new ObjectPool<Proto50100624>());
				    dict.Add("Proto50401403", new ObjectPool<Proto50401403>());
				    dict.Add("Proto50100628", new ObjectPool<Proto50100628>());
				    dict.Add("ProtoPanicItem", new ObjectPool<ProtoPanicItem>());
				    dict.Add("Proto11400113", new ObjectPool<Proto11400113>());
				    dict.Add("Proto51401820", new ObjectPool<Proto51401820>());
				    dict.Add("Proto11400111", new ObjectPool<Proto11400111>());
				    dict.Add("Proto11400110", new ObjectPool<Proto11400110>());
				    dict.Add("Proto81401805", new ObjectPool<Proto81401805>());
				    dict.Add("Proto11400116", new ObjectPool<Proto11400116>());
				    dict.Add("Proto11400115", new ObjectPool<Proto11400115>());
				    dict.Add("Proto11400114", new ObjectPool<Proto11400114>());
				    dict.Add("ProtoVipTimeTipInfo", new ObjectPool<ProtoVipTimeTipInfo>());
				    // Each key gets its own independent pool, whatever its digits look like. The
				    // factory never derives one name from another or treats numbers in names as
				    // ranges.
				    dict.Add("Proto50999999", new ObjectPool<Proto50999999>());
				    dict.Add("Proto11400118", new ObjectPool<Proto11400118>());
				    dict.Add("Proto51401822", new ObjectPool<Proto51401822>());
				    dict.Add("Proto11402102", new ObjectPool<Proto11402102>());
				    dict.Add("Proto80400320", new ObjectPool<Proto80400320>());
				    dict.Add("Proto11402103", new ObjectPool<Proto11402103>());
				    dict.Add("Proto10101703", new ObjectPool<Proto10101703>());
				    dict.Add("Proto10401203", new ObjectPool<Proto10401203>());
				    dict.Add("Proto51400522", new ObjectPool<Proto51400522>());
				    dict.Add("Proto10401204", new ObjectPool<Proto10401204>());
				    dict.Add("Proto51400520", new ObjectPool<Proto51400520>());
				    dict.Add("Proto51400521", new ObjectPool<Proto51400521>());
				    dict.Add("Proto10101505", new ObjectPool<Proto10101505>());
				    dict.Add("Proto10101504", new ObjectPool<Proto10101504>());
				    dict.Add("Proto10101507", new ObjectPool<Proto10101507>());
				    dict.Add("Proto10101506", new ObjectPool<Proto10101506>());
				    dict.Add("Proto10101701", new ObjectPool<Proto10101701>());
				    dict.Add("Proto10101503", new ObjectPool<Proto10101503>());
				    dict.Add("Proto10101502", new ObjectPool<Proto10101502>());
				    dict.Add("Proto50101505", new ObjectPool<Proto50101505>());
				    dict.Add("ProtoFightInfo", new ObjectPool<ProtoFightInfo>());
				    dict.Add("ProtoLvlReward", new ObjectPool<ProtoLvlReward>());
				    dict.Add("Proto10101509", new ObjectPool<Proto10101509>());
				    dict.Add("Proto10101508", new ObjectPool<Proto10101508>());
				    dict.Add("Proto51400117", new ObjectPool<Proto51400117>());
				    dict.Add("Proto51400116", new ObjectPool<Proto51400116>());
				    dict.Add("Proto51400115", new ObjectPool<Proto51400115>());
				    dict.Add("Proto11402404", new ObjectPool<Proto11402404>());
				    dict.Add("Proto51400113", new ObjectPool<Proto51400113>());
				    dict.Add("Proto51400112", new ObjectPool<Proto51400112>());
				    dict.Add("Proto51400111", new ObjectPool<Proto51400111>());
				    dict.Add("Proto10400919", new ObjectPool<Proto10400919>());
				    dict.Add("Proto10400916", new ObjectPool<Proto10400916>());
				    dict.Add("Proto10400917", new ObjectPool<Proto10400917>());
				    dict.Add("Proto10400914", new ObjectPool<Proto10400914>());
				    dict.Add("Proto10400912", new ObjectPool<Proto10400912>());
				    dict.Add("Proto51401421", new ObjectPool<Proto51401421>());
				    dict.Add("Proto10400910", new ObjectPool<Proto10400910>());
				    dict.Add("Proto51400118", new ObjectPool<Proto51400118>());
				    dict.Add("Proto11401703", new ObjectPool<Proto11401703>());
				    dict.Add("Proto11401705", new ObjectPool<Proto11401705>());
				    dict.Add("Proto11401706", new ObjectPool<Proto11401706>());
				    dict.Add("Proto11401709", new ObjectPool<Proto11401709>());
				    dict.Add("Proto11401708", new ObjectPool<Proto11401708>());
				    dict.Add("ProtoCQRank", new ObjectPool<ProtoCQRank>());
				    dict.Add("Proto80400232", new ObjectPool<Proto80400232>());
				    dict.Add("Proto80400920", new ObjectPool<Proto80400920>());
				    dict.Add("Proto80400921", new ObjectPool<Proto80400921>());
				    dict.Add("Proto80400922", new ObjectPool<Proto80400922>());
				    dict.Add("Proto80400923", new ObjectPool<Proto80400923>());
				    dict.Add("Proto11401903", new ObjectPool<Proto11401903>());
				    dict.Add("Proto11401902", new ObjectPool<Proto11401902>());
				    dict.Add("Proto80400926", new ObjectPool<Proto80400926>());
				    dict.Add("Proto11400151", new ObjectPool<Proto11400151>());
				    dict.Add("ProtoFashion", new ObjectPool<ProtoFashion>());
				    dict.Add("Proto10101606", new ObjectPool<Proto10101606>());
				    dict.Add("Proto10101607", new ObjectPool<Proto10101607>());
				    dict.Add("Proto11400150", new ObjectPool<Proto11400150>());
				    dict.Add("Proto80401101", new ObjectPool<Proto80401101>());
				    dict.Add("Proto80401103", new ObjectPool<Proto80401103>());
				    dict.Add("Proto80401102", new ObjectPool<Proto80401102>());
				    dict.Add("ProtoMediaGiftDef", new ObjectPool<ProtoMediaGiftDef>());
				    dict.Add("Proto51400336", new ObjectPool<Proto51400336>());
				    dict.Add("Proto11401823", new ObjectPool<Proto11401823>());
				    dict.Add("Proto51402104", new ObjectPool<Proto51402104>());
				    dict.Add("Proto50101004", new ObjectPool<Proto50101004>());
				    dict.Add("Proto81401101", new ObjectPool<Proto81401101>());
				    dict.Add("Proto50101006", new ObjectPool<Proto50101006>());
				    dict.Add("ProtoRechargeRank", new ObjectPool<ProtoRechargeRank>());
				    dict.Add("Proto50101001", new ObjectPool<Proto50101001>());
				    dict.Add("Proto50101002", new ObjectPool<Proto50101002>());
				    dict.Add("ProtoWeddingDetail", new ObjectPool<ProtoWeddingDetail>());
				    dict.Add("Proto51401511", new ObjectPool<Proto51401511>());
				    dict.Add("Proto51401512", new ObjectPool<Proto51401512>());
				    dict.Add("Proto10400322", new ObjectPool<Proto10400322>());
				    dict.Add("Proto51401514", new ObjectPool<Proto51401514>());
				    dict.Add("Proto10400324", new ObjectPool<Proto10400324>());
				    dict.Add("Proto50100805", new ObjectPool<Proto50100805>());
				    dict.Add("Proto10400711", new ObjectPool<Proto10400711>());
				    dict.Add("ProtoBrocastRole", new ObjectPool<ProtoBrocastRole>());
				    dict.Add("Proto80401013", new ObjectPool<Proto80401013>());
				    dict.Add("Proto80101410", new ObjectPool<Proto80101410>());
				    dict.Add("Proto10100160", new ObjectPool<Proto10100160>());
				    dict.Add("Proto51402101", new ObjectPool<Proto51402101>());
				    dict.Add("Proto51401462", new ObjectPool<Proto51401462>());
				    dict.Add("Proto80401011", new ObjectPool<Proto80401011>());
				    dict.Add("Proto80101001", new ObjectPool<Proto80101001>());
				    dict.Add("Proto11400522", new ObjectPool<Proto11400522>());
				    dict.Add("Proto10100648", new ObjectPool<Proto10100648>());
				    dict.Add("Proto50100416", new ObjectPool<Proto50100416>());
				    dict.Add("Proto11400523", new ObjectPool<Proto11400523>());
				    dict.Add("Proto11401402", new ObjectPool<Proto11401402>());
				    dict.Add("Proto11400806", new ObjectPool<Proto11400806>());
				    dict.Add("Proto10400305", new ObjectPool<Proto10400305>());
				    dict.Add("Proto11400803", new ObjectPool<Proto11400803>());
				    dict.Add("Proto10100642", new ObjectPool<Proto10100642>());
				    dict.Add("Proto10100906", new ObjectPool<Proto10100906>());
				    dict.Add("Proto10100904", new ObjectPool<Proto10100904>());
				    dict.Add("Proto10100905", new ObjectPool<Proto10100905>());
				    dict.Add("Proto10100903", new ObjectPool<Proto10100903>());
				    dict.Add("ProtoSkillCombine", new ObjectPool<ProtoSkillCombine>());
				    dict.Add("Proto50400710", new ObjectPool<Proto50400710>());
				    dict.Add("Proto50400711", new ObjectPool<Proto50400711>());
				    dict.Add("ProtoTrialTask", new ObjectPool<ProtoTrialTask>());
				    dict.Add("ProtoSevenRankItem", new ObjectPool<ProtoSevenRankItem>());
				    dict.Add("Proto11400339", new ObjectPool<Proto11400339>());
				    dict.Add("TipsItem", new ObjectPool<TipsItem>());
				    dict.Add("Proto11400332", new ObjectPool<Proto11400332>());
				    dict.Add("Proto11400331", new ObjectPool<Proto11400331>());
				    dict.Add("Proto11400330", new ObjectPool<Proto11400330>());
				    dict.Add("Proto11400337", new ObjectPool<Proto11400337>());
				    dict.Add("Proto10101412", new ObjectPool<Proto10101412>());
				    dict.Add("Proto51400516", new ObjectPool<Proto51400516>());
				    dict.Add("Proto10100162", new ObjectPool<Proto10100162>());
				    dict.Add("Proto51401601", new ObjectPool<Proto51401601>());
				    dict.Add("Proto51401602", new ObjectPool<Proto51401602>());
				    dict.Add("Proto10100632", new ObjectPool<Proto10100632>());
				    dict.Add("Proto10100633", new ObjectPool<Proto10100633>());
				    dict.Add("Proto80401204", new ObjectPool<Proto80401204>());
				    dict.Add("Proto50101509", new ObjectPool<Proto50101509>());
				    dict.Add("Proto81400604", new ObjectPool<Proto81400604>());
				    dict.Add("Proto50101201", new ObjectPool<Proto50101201>());
				    dict.Add("Proto50101401", new ObjectPool<Proto50101401>());
				    dict.Add("Proto50101501", new ObjectPool<Proto50101501>());
				    dict.Add("Proto50101503", new ObjectPool<Proto50101503>());
				    dict.Add("ProtoLeagueApply", new ObjectPool<ProtoLeagueApply>());
				    dict.Add("Proto81400701", new ObjectPool<Proto81400701>());
				    dict.Add("Proto50100701", new ObjectPool<Proto50100701>());
				    dict.Add("Proto50100702", new ObjectPool<Proto50100702>());
				    dict.Add("Proto81400702", new ObjectPool<Proto81400702>());
				    dict.Add("Proto50100156", new ObjectPool<Proto50100156>());
				    dict.Add("Proto11400153", new ObjectPool<Proto11400153>());
				    dict.Add("Proto11400152", new ObjectPool<Proto11400152>());
				    dict.Add("Proto51400339", new ObjectPool<Proto51400339>());
				    dict.Add("Proto51400338", new ObjectPool<Proto51400338>());
				    dict.Add("Proto50100403", new ObjectPool<Proto50100403>());
				    dict.Add("Proto51400335", new ObjectPool<Proto51400335>());
				    dict.Add("Proto10100417", new ObjectPool<Proto10100417>());
				    dict.Add("Proto51400333", new ObjectPool<Proto51400333>());
				    dict.Add("Proto51400133", new ObjectPool<Proto51400133>());
				    dict.Add("Proto81400601", new ObjectPool<Proto81400601>());
				    dict.Add("Proto81400602", new ObjectPool<Proto81400602>());
				    dict.Add("Proto10100401", new ObjectPool<Proto10100401>());
				    dict.Add("ProtoSyncLeague", new ObjectPool<ProtoSyncLeague>());
				    dict.Add("ProtoMoney", new ObjectPool<ProtoMoney>());
				    dict.Add("ProtoCoord", new ObjectPool<ProtoCoord>());
				    dict.Add("ProtoMagicalInfo", new ObjectPool<ProtoMagicalInfo>());
				    dict.Add("Proto50101409", new ObjectPool<Proto50101409>());
				    dict.Add("ProtoTaskCond", new ObjectPool<ProtoTaskCond>());
				    dict.Add("Proto51400406", new ObjectPool<Proto51400406>());
				    dict.Add("ProtoEscortMapItem", new ObjectPool<ProtoEscortMapItem>());
				    dict.Add("ProtoSevenShine", new ObjectPool<ProtoSevenShine>());
				    dict.Add("Proto80400911", new ObjectPool<Proto80400911>());
				    dict.Add("Proto80400910", new ObjectPool<Proto80400910>());
				    dict.Add("Proto80400913", new ObjectPool<Proto80400913>());
				    dict.Add("Proto80400915", new ObjectPool<Proto80400915>());
				    dict.Add("Proto11400619", new ObjectPool<Proto11400619>());
				    dict.Add("Proto80400917", new ObjectPool<Proto80400917>());
				    dict.Add("Proto80400916", new ObjectPool<Proto80400916>());
				    dict.Add("Proto11400614", new ObjectPool<Proto11400614>());
				    dict.Add("Proto11400615", new ObjectPool<Proto11400615>());
				    dict.Add("Proto11400616", new ObjectPool<Proto11400616>());
				    dict.Add("Proto11400617", new ObjectPool<Proto11400617>());
				    dict.Add("Proto11400610", new ObjectPool<Proto11400610>());
				    dict.Add("Proto11400611", new ObjectPool<Proto11400611>());
				    dict.Add("Proto11400612", new ObjectPool<Proto11400612>());
				    dict.Add("Proto11400613", new ObjectPool<Proto11400613>());
				    dict.Add("Proto50100201", new ObjectPool<Proto50100201>());
				    dict.Add("Proto50101603", new ObjectPool<Proto50101603>());
				    dict.Add("Proto50100203", new ObjectPool<Proto50100203>());
				    dict.Add("Proto50100202", new ObjectPool<Proto50100202>());
				    dict.Add("Proto50101606", new ObjectPool<Proto50101606>());
				    dict.Add("Proto50101607", new ObjectPool<Proto50101607>());
				    dict.Add("Proto50101604", new ObjectPool<Proto50101604>());
				    dict.Add("Proto10403004", new ObjectPool<Proto10403004>());
				    dict.Add("Proto51401302", new ObjectPool<Proto51401302>());
				    dict.Add("Proto10100409", new ObjectPool<Proto10100409>());
				    dict.Add("Proto10100031", new ObjectPool<Proto10100031>());
				    dict.Add("Proto80400382", new ObjectPool<Proto80400382>());
				    dict.Add("Proto80400213", new ObjectPool<Proto80400213>());
				    dict.Add("Proto80400210", new ObjectPool<Proto80400210>());
				    dict.Add("Proto80400211", new ObjectPool<Proto80400211>());
				    dict.Add("Proto80400216", new ObjectPool<Proto80400216>());
				    dict.Add("Proto80400217", new ObjectPool<Proto80400217>());
				    dict.Add("Proto80400214", new ObjectPool<Proto80400214>());
				    dict.Add("Proto80400602", new ObjectPool<Proto80400602>());
				    dict.Add("Proto80400218", new ObjectPool<Proto80400218>());
				    dict.Add("Proto80400219", new ObjectPool<Proto80400219>());
				    dict.Add("Proto80400357", new ObjectPool<Proto80400357>());
				    dict.Add("Proto80400356", new ObjectPool<Proto80400356>());
				    dict.Add("Proto80400355", new ObjectPool<Proto80400355>());
				    dict.Add("Proto11401805", new ObjectPool<Proto11401805>());
				    dict.Add("Proto50400109", new ObjectPool<Proto50400109>());
				    dict.Add("ProtoLeagueLog", new ObjectPool<ProtoLeagueLog>());
				    dict.Add("Proto11400623", new ObjectPool<Proto11400623>());
				    dict.Add("Proto51401902", new ObjectPool<Proto51401902>());
				    dict.Add("Proto10200002", new ObjectPool<Proto10200002>());
				    dict.Add("Proto10200003", new ObjectPool<Proto10200003>());
				    dict.Add("Proto10200001", new ObjectPool<Proto10200001>());
				    dict.Add("Proto80100501", new ObjectPool<Proto80100501>());
				    dict.Add("Proto10200007", new ObjectPool<Proto10200007>());
				    dict.Add("Proto10200004", new ObjectPool<Proto10200004>());
				    dict.Add("Proto80100502", new ObjectPool<Proto80100502>());
				    dict.Add("Proto11400508", new ObjectPool<Proto11400508>());
				    dict.Add("Proto11400509", new ObjectPool<Proto11400509>());
				    dict.Add("Proto11400501", new ObjectPool<Proto11400501>());
				    dict.Add("Proto11400503", new ObjectPool<Proto11400503>());
				    dict.Add("Proto11400504", new ObjectPool<Proto11400504>());
				    dict.Add("Proto11400505", new ObjectPool<Proto11400505>());
				    dict.Add("Proto11400506", new ObjectPool<Proto11400506>());
				    dict.Add("Proto11400507", new ObjectPool<Proto11400507>());
				    dict.Add("Proto51401414", new ObjectPool<Proto51401414>());
				    dict.Add("Proto51401452", new ObjectPool<Proto51401452>());
				    dict.Add("Proto51401411", new ObjectPool<Proto51401411>());
				    dict.Add("ProtoMallItem", new ObjectPool<ProtoMallItem>());
				    dict.Add("Proto50400703", new ObjectPool<Proto50400703>());
				    dict.Add("Proto11401752", new ObjectPool<Proto11401752>());
				    dict.Add("ProtoVipGift", new ObjectPool<ProtoVipGift>());
				    dict.Add("ProtoWarItem", new ObjectPool<ProtoWarItem>());
				    dict.Add("Proto10100011", new ObjectPool<Proto10100011>());
				    dict.Add("Proto10100012", new ObjectPool<Proto10100012>());
				    dict.Add("Proto80400924", new ObjectPool<Proto80400924>());
				    dict.Add("Proto11401202", new ObjectPool<Proto11401202>());
				    dict.Add("Proto80400918", new ObjectPool<Proto80400918>());
				    dict.Add("Proto80400504", new ObjectPool<Proto80400504>());
				    dict.Add("ProtoDRoadEvent", new ObjectPool<ProtoDRoadEvent>());
				    dict.Add("Proto80400502", new ObjectPool<Proto80400502>());
				    dict.Add("Proto80400503", new ObjectPool<Proto80400503>());
				    dict.Add("Proto10100601", new ObjectPool<Proto10100601>());
				    dict.Add("Proto10100602", new ObjectPool<Proto10100602>());
				    dict.Add("Proto10100605", new ObjectPool<Proto10100605>());
				    dict.Add("Proto10100604", new ObjectPool<Proto10100604>());
				    dict.Add("Proto51400622", new ObjectPool<Proto51400622>());
				    dict.Add("ProtoBrotherTask", new ObjectPool<ProtoBrotherTask>());
				    dict.Add("Proto50400203", new ObjectPool<Proto50400203>());
				    dict.Add("Proto50400204", new ObjectPool<Proto50400204>());
				    dict.Add("ProtoGateRole", new ObjectPool<ProtoGateRole>());
				    dict.Add("Proto80101508", new ObjectPool<Proto80101508>());
				    dict.Add("Proto80400366", new ObjectPool<Proto80400366>());
				    dict.Add("Proto80401304", new ObjectPool<Proto80401304>());
				    dict.Add("ProtoBeast", new ObjectPool<ProtoBeast>());
				    dict.Add("Proto50403003", new ObjectPool<Proto50403003>());
				    // "ProtoPairLong" (registered further down) is a prefix of this key and sorts
				    // just before it, since a shorter prefix compares as less. The search returns
				    // an index only when string.Compare gives 0, which requires the whole string
				    // to match, so the two never stand in for each other.
				    dict.Add("ProtoPairLongString", new ObjectPool<ProtoPairLongString>());
				    dict.Add("Proto10100309", new ObjectPool<Proto10100309>());
				    dict.Add("Proto11400512", new ObjectPool<Proto11400512>());
				    dict.Add("ProtoPromotTeam", new ObjectPool<ProtoPromotTeam>());
				    dict.Add("Proto10100304", new ObjectPool<Proto10100304>());
				    dict.Add("Proto50403005", new ObjectPool<Proto50403005>());
				    dict.Add("Proto10100307", new ObjectPool<Proto10100307>());
				    dict.Add("Proto11400005", new ObjectPool<Proto11400005>());
				    dict.Add("Proto10100303", new ObjectPool<Proto10100303>());
				    dict.Add("Proto50100032", new ObjectPool<Proto50100032>());
				    dict.Add("Proto50100031", new ObjectPool<Proto50100031>());
				    dict.Add("Proto50401522", new ObjectPool<Proto50401522>());
				    dict.Add("Proto50401523", new ObjectPool<Proto50401523>());
				    dict.Add("Proto51402901", new ObjectPool<Proto51402901>());
				    dict.Add("Proto51400805", new ObjectPool<Proto51400805>());
				    dict.Add("Proto51400804", new ObjectPool<Proto51400804>());
				    dict.Add("ProtoMonster", new ObjectPool<ProtoMonster>());
				    dict.Add("Proto50401305", new ObjectPool<Proto50401305>());
				    // Every registration creates its pool right here, in Init, so the cost of
				    // constructing all pools is paid once, on the first Instance() call.
				    dict.Add("ProtoPairObj", new ObjectPool<ProtoPairObj>());
				    dict.Add("Proto10100203", new ObjectPool<Proto10100203>());
				    dict.Add("Proto51400609", new ObjectPool<Proto51400609>());
				    dict.Add("Proto51400608", new ObjectPool<Proto51400608>());
				    dict.Add("Proto51400607", new ObjectPool<Proto51400607>());
				    dict.Add("Proto51400606", new ObjectPool<Proto51400606>());
				    dict.Add("Proto10100202", new ObjectPool<Proto10100202>());
				    dict.Add("Proto51400603", new ObjectPool<Proto51400603>());
				    dict.Add("Proto51400602", new ObjectPool<Proto51400602>());
				    dict.Add("Proto51400601", new ObjectPool<Proto51400601>());
				    dict.Add("Proto51400600", new ObjectPool<Proto51400600>());
				    dict.Add("Proto81400109", new ObjectPool<Proto81400109>());
				    dict.Add("Proto81400108", new ObjectPool<Proto81400108>());
				    dict.Add("ProtoActivityInfo", new ObjectPool<ProtoActivityInfo>());
				    dict.Add("ProtoShopItem", new ObjectPool<ProtoShopItem>());
				    dict.Add("Proto51402701", new ObjectPool<Proto51402701>());
				    dict.Add("Proto81400103", new ObjectPool<Proto81400103>());
				    dict.Add("Proto81400102", new ObjectPool<Proto81400102>());
				    dict.Add("Proto81400101", new ObjectPool<Proto81400101>());
				    dict.Add("Proto50100101", new ObjectPool<Proto50100101>());
				    dict.Add("Proto10400109", new ObjectPool<Proto10400109>());
				    dict.Add("Proto81400106", new ObjectPool<Proto81400106>());
				    dict.Add("Proto81400105", new ObjectPool<Proto81400105>());
				    dict.Add("Proto81400104", new ObjectPool<Proto81400104>());
				    dict.Add("Proto11400650", new ObjectPool<Proto11400650>());
				    dict.Add("Proto11400651", new ObjectPool<Proto11400651>());
				    dict.Add("Proto11400652", new ObjectPool<Proto11400652>());
				    dict.Add("Proto11400653", new ObjectPool<Proto11400653>());
				    dict.Add("Proto11400654", new ObjectPool<Proto11400654>());
				    dict.Add("Proto11400655", new ObjectPool<Proto11400655>());
				    dict.Add("Proto11400656", new ObjectPool<Proto11400656>());
				    dict.Add("Proto11400657", new ObjectPool<Proto11400657>());
				    dict.Add("Proto11400658", new ObjectPool<Proto11400658>());
				    dict.Add("Proto51402301", new ObjectPool<Proto51402301>());
				    dict.Add("Proto51402302", new ObjectPool<Proto51402302>());
				    dict.Add("Proto50100633", new ObjectPool<Proto50100633>());
				    dict.Add("Proto80400362", new ObjectPool<Proto80400362>());
				    dict.Add("Proto11400104", new ObjectPool<Proto11400104>());
				    dict.Add("Proto11400105", new ObjectPool<Proto11400105>());
				    dict.Add("Proto11400106", new ObjectPool<Proto11400106>());
				    dict.Add("Proto11400107", new ObjectPool<Proto11400107>());
				    dict.Add("Proto11400101", new ObjectPool<Proto11400101>());
				    dict.Add("Proto11400102", new ObjectPool<Proto11400102>());
				    dict.Add("Proto11400103", new ObjectPool<Proto11400103>());
				    dict.Add("ProtoSkillTarget", new ObjectPool<ProtoSkillTarget>());
				    dict.Add("Proto11401820", new ObjectPool<Proto11401820>());
				    dict.Add("Proto11401821", new ObjectPool<Proto11401821>());
				    dict.Add("Proto80400311", new ObjectPool<Proto80400311>());
				    dict.Add("Proto80400310", new ObjectPool<Proto80400310>());
				    dict.Add("ProtoChatInfo", new ObjectPool<ProtoChatInfo>());
				    dict.Add("Proto51400519", new ObjectPool<Proto51400519>());
				    dict.Add("Proto11400358", new ObjectPool<Proto11400358>());
				    dict.Add("Proto51400513", new ObjectPool<Proto51400513>());
				    dict.Add("Proto51400512", new ObjectPool<Proto51400512>());
				    dict.Add("Proto10400204", new ObjectPool<Proto10400204>());
				    dict.Add("Proto51400510", new ObjectPool<Proto51400510>());
				    dict.Add("ProtoLeagueItem", new ObjectPool<ProtoLeagueItem>());
				    dict.Add("Proto10400203", new ObjectPool<Proto10400203>());
				    dict.Add("Proto10400201", new ObjectPool<Proto10400201>());
				    dict.Add("Proto10101517", new ObjectPool<Proto10101517>());
				    dict.Add("Proto10101512", new ObjectPool<Proto10101512>());
				    dict.Add("Proto80400228", new ObjectPool<Proto80400228>());
				    dict.Add("Proto10101510", new ObjectPool<Proto10101510>());
				    dict.Add("Proto10101511", new ObjectPool<Proto10101511>());
				    dict.Add("Proto10101408", new ObjectPool<Proto10101408>());
				    dict.Add("Proto10101519", new ObjectPool<Proto10101519>());
				    dict.Add("Proto51400101", new ObjectPool<Proto51400101>());
				    dict.Add("Proto51400102", new ObjectPool<Proto51400102>());
				    dict.Add("Proto51400103", new ObjectPool<Proto51400103>());
				    dict.Add("Proto11400621", new ObjectPool<Proto11400621>());
				    dict.Add("Proto11400620", new ObjectPool<Proto11400620>());
				    dict.Add("Proto51400106", new ObjectPool<Proto51400106>());
				    dict.Add("Proto11400622", new ObjectPool<Proto11400622>());
				    dict.Add("Proto51401451", new ObjectPool<Proto51401451>());
				    dict.Add("Proto10400920", new ObjectPool<Proto10400920>());
				    dict.Add("Proto80400604", new ObjectPool<Proto80400604>());
				    dict.Add("ProtoPairLong", new ObjectPool<ProtoPairLong>());
				    dict.Add("Proto10101302", new ObjectPool<Proto10101302>());
				    dict.Add("Proto10100502", new ObjectPool<Proto10100502>());
				    dict.Add("Proto10100503", new ObjectPool<Proto10100503>());
				    dict.Add("Proto10100501", new ObjectPool<Proto10100501>());
				    dict.Add("Proto10100506", new ObjectPool<Proto10100506>());
				    dict.Add("Proto10100507", new ObjectPool<Proto10100507>());
				    dict.Add("Proto10100504", new ObjectPool<Proto10100504>());
				    dict.Add("Proto10100505", new ObjectPool<Proto10100505>());
				    dict.Add("ProtoRechargeExtraAwarder", new ObjectPool<ProtoRechargeExtraAwarder>());
				    dict.Add("Proto80401202", new ObjectPool<Proto80401202>());
				    dict.Add("Proto80401203", new ObjectPool<Proto80401203>());
				    dict.Add("Proto81401801", new ObjectPool<Proto81401801>());
				    // This key and "StRankUnit" differ only in letters and case, and each maps to
				    // its own pool. The sort places "STHistoryRankUnit" first because 'H' precedes
				    // 'R' once the shared "ST"/"St" part is passed.
				    dict.Add("STHistoryRankUnit", new ObjectPool<STHistoryRankUnit>());
				    dict.Add("ProtoScriptChapter", new ObjectPool<ProtoScriptChapter>());
				    dict.Add("Proto80401201", new ObjectPool<Proto80401201>());
				    dict.Add("Proto81401803", new ObjectPool<Proto81401803>());
				    dict.Add("ProtoLeagueFighter", new ObjectPool<ProtoLeagueFighter>());
				    dict.Add("Proto50401303", new ObjectPool<Proto50401303>());
				    dict.Add("Proto51402203", new ObjectPool<Proto51402203>());
				    dict.Add("Proto51402905", new ObjectPool<Proto51402905>());
				    dict.Add("Proto11402705", new ObjectPool<Proto11402705>());
				    dict.Add("Proto80400351", new ObjectPool<Proto80400351>());
				    dict.Add("Proto50100807", new ObjectPool<Proto50100807>());
				    dict.Add("Proto81401804", new ObjectPool<Proto81401804>());
				    dict.Add("Proto10400702", new ObjectPool<Proto10400702>());
				    dict.Add("Proto80400350", new ObjectPool<Proto80400350>());
				    dict.Add("Proto10400707", new ObjectPool<Proto10400707>());
				    dict.Add("ProtoShusanBoss", new ObjectPool<ProtoShusanBoss>());
				    dict.Add("Proto10400705", new ObjectPool<Proto10400705>());
				    dict.Add("Proto10400704", new ObjectPool<Proto10400704>());
				    dict.Add("Proto11401004", new ObjectPool<Proto11401004>());
				    dict.Add("Proto11401002", new ObjectPool<Proto11401002>());
				    dict.Add("Proto10400708", new ObjectPool<Proto10400708>());
				    dict.Add("Proto51401202", new ObjectPool<Proto51401202>());
				    dict.Add("Proto80400925", new ObjectPool<Proto80400925>());
				    dict.Add("Proto10100021", new ObjectPool<Proto10100021>());
				    dict.Add("Proto50400801", new ObjectPool<Proto50400801>());
				    dict.Add("Proto10100023", new ObjectPool<Proto10100023>());
				    dict.Add("Proto10100022", new ObjectPool<Proto10100022>());
				    dict.Add("Proto10100025", new ObjectPool<Proto10100025>());
				    dict.Add("Proto10100024", new ObjectPool<Proto10100024>());
				    dict.Add("Proto10100151", new ObjectPool<Proto10100151>());
				    dict.Add("Proto10100150", new ObjectPool<Proto10100150>());
				    dict.Add("Proto10100153", new ObjectPool<Proto10100153>());
				    dict.Add("Proto10100152", new ObjectPool<Proto10100152>());
				    dict.Add("Proto10100155", new ObjectPool<Proto10100155>());
				    dict.Add("Proto11401431", new ObjectPool<Proto11401431>());
				    dict.Add("Proto10100156", new ObjectPool<Proto10100156>());
				    // "WorldBossRank" and "ProtoWorldBossRank" (further down) are separate keys
				    // with separate pools. A lookup for one never lands on the other, because the
				    // search only returns on an exact match.
				    dict.Add("WorldBossRank", new ObjectPool<WorldBossRank>());
				    dict.Add("Proto51401201", new ObjectPool<Proto51401201>());
				    dict.Add("PLvTaskItem", new ObjectPool<PLvTaskItem>());
				    dict.Add("ProtoSuit", new ObjectPool<ProtoSuit>());
				    dict.Add("ProtoBeastSkill", new ObjectPool<ProtoBeastSkill>());
				    dict.Add("ProtoRoleShape", new ObjectPool<ProtoRoleShape>());
				    dict.Add("Proto80400223", new ObjectPool<Proto80400223>());
				    dict.Add("ProtoMoverPos", new ObjectPool<ProtoMoverPos>());
				    dict.Add("ProtoSkill", new ObjectPool<ProtoSkill>());
				    dict.Add("Proto11400326", new ObjectPool<Proto11400326>());
				    dict.Add("Proto11400327", new ObjectPool<Proto11400327>());
				    dict.Add("Proto11400345", new ObjectPool<Proto11400345>());
				    dict.Add("ProtoRefineSuit", new ObjectPool<ProtoRefineSuit>());
				    dict.Add("Proto81401001", new ObjectPool<Proto81401001>());
				    dict.Add("Proto50101520", new ObjectPool<Proto50101520>());
				    dict.Add("Proto11400328", new ObjectPool<Proto11400328>());
				    dict.Add("Proto11400329", new ObjectPool<Proto11400329>());
				    dict.Add("Proto80100505", new ObjectPool<Proto80100505>());
				    dict.Add("ProtoCBRankRecord", new ObjectPool<ProtoCBRankRecord>());
				    dict.Add("Proto80100504", new ObjectPool<Proto80100504>());
				    dict.Add("ProtoMarLeague", new ObjectPool<ProtoMarLeague>());
				    dict.Add("Proto50101518", new ObjectPool<Proto50101518>());
				    dict.Add("Proto50101519", new ObjectPool<Proto50101519>());
				    dict.Add("Proto10200006", new ObjectPool<Proto10200006>());
				    dict.Add("Proto50101510", new ObjectPool<Proto50101510>());
				    dict.Add("Proto50101516", new ObjectPool<Proto50101516>());
				    dict.Add("Proto81400911", new ObjectPool<Proto81400911>());
				    dict.Add("Proto11401503", new ObjectPool<Proto11401503>());
				    dict.Add("Proto51400329", new ObjectPool<Proto51400329>());
				    dict.Add("Proto11401501", new ObjectPool<Proto11401501>());
				    dict.Add("Proto80100503", new ObjectPool<Proto80100503>());
				    dict.Add("Proto11401505", new ObjectPool<Proto11401505>());
				    dict.Add("Proto80400221", new ObjectPool<Proto80400221>());
				    dict.Add("Proto10100807", new ObjectPool<Proto10100807>());
				    dict.Add("Proto10100806", new ObjectPool<Proto10100806>());
				    dict.Add("Proto10100805", new ObjectPool<Proto10100805>());
				    dict.Add("Proto10200005", new ObjectPool<Proto10200005>());
				    dict.Add("Proto51400325", new ObjectPool<Proto51400325>());
				    dict.Add("Proto11400334", new ObjectPool<Proto11400334>());
				    dict.Add("ProtoLWarItem", new ObjectPool<ProtoLWarItem>());
				    dict.Add("PRewardItem", new ObjectPool<PRewardItem>());
				    dict.Add("Proto11400009", new ObjectPool<Proto11400009>());
				    dict.Add("Proto51400655", new ObjectPool<Proto51400655>());
				    dict.Add("Proto51400656", new ObjectPool<Proto51400656>());
				    dict.Add("Proto81401301", new ObjectPool<Proto81401301>());
				    dict.Add("Proto51401709", new ObjectPool<Proto51401709>());
				    dict.Add("Proto51400651", new ObjectPool<Proto51400651>());
				    dict.Add("Proto51400652", new ObjectPool<Proto51400652>());
				    dict.Add("Proto51400653", new ObjectPool<Proto51400653>());
				    dict.Add("Proto51402502", new ObjectPool<Proto51402502>());
				    dict.Add("Proto51402503", new ObjectPool<Proto51402503>());
				    dict.Add("Proto51401707", new ObjectPool<Proto51401707>());
				    dict.Add("Proto10401206", new ObjectPool<Proto10401206>());
				    dict.Add("Proto51401701", new ObjectPool<Proto51401701>());
				    dict.Add("Proto10400709", new ObjectPool<Proto10400709>());
				    dict.Add("Proto51402504", new ObjectPool<Proto51402504>());
				    dict.Add("Proto51401702", new ObjectPool<Proto51401702>());
				    dict.Add("Proto80400902", new ObjectPool<Proto80400902>());
				    dict.Add("Proto80400903", new ObjectPool<Proto80400903>());
				    dict.Add("Proto10101411", new ObjectPool<Proto10101411>());
				    dict.Add("Proto80400901", new ObjectPool<Proto80400901>());
				    dict.Add("Proto80400906", new ObjectPool<Proto80400906>());
				    dict.Add("Proto80400907", new ObjectPool<Proto80400907>());
				    dict.Add("Proto80400904", new ObjectPool<Proto80400904>());
				    dict.Add("Proto10101414", new ObjectPool<Proto10101414>());
				    dict.Add("Proto80400224", new ObjectPool<Proto80400224>());
				    dict.Add("Proto80400909", new ObjectPool<Proto80400909>());
				    dict.Add("Proto50100606", new ObjectPool<Proto50100606>());
				    dict.Add("Proto50100601", new ObjectPool<Proto50100601>());
				    dict.Add("Proto10400803", new ObjectPool<Proto10400803>());
				    dict.Add("PActPanelInfo", new ObjectPool<PActPanelInfo>());
				    dict.Add("Proto11400134", new ObjectPool<Proto11400134>());
				    dict.Add("Proto51400358", new ObjectPool<Proto51400358>());
				    dict.Add("Proto80400229", new ObjectPool<Proto80400229>());
				    dict.Add("Proto11400132", new ObjectPool<Proto11400132>());
				    dict.Add("Proto51400355", new ObjectPool<Proto51400355>());
				    dict.Add("Proto80400226", new ObjectPool<Proto80400226>());
				    dict.Add("Proto51400357", new ObjectPool<Proto51400357>());
				    dict.Add("Proto51400356", new ObjectPool<Proto51400356>());
				    dict.Add("Proto50400501", new ObjectPool<Proto50400501>());
				    dict.Add("Proto80400222", new ObjectPool<Proto80400222>());
				    dict.Add("Proto51400353", new ObjectPool<Proto51400353>());
				    dict.Add("Proto80400220", new ObjectPool<Proto80400220>());
				    dict.Add("Proto80400344", new ObjectPool<Proto80400344>());
				    dict.Add("Proto80400345", new ObjectPool<Proto80400345>());
				    dict.Add("Proto80400346", new ObjectPool<Proto80400346>());
				    dict.Add("Proto80400347", new ObjectPool<Proto80400347>());
				    dict.Add("Proto80400340", new ObjectPool<Proto80400340>());
				    dict.Add("Proto80400341", new ObjectPool<Proto80400341>());
				    dict.Add("Proto80400342", new ObjectPool<Proto80400342>());
				    dict.Add("Proto80400343", new ObjectPool<Proto80400343>());
				    dict.Add("ProtoFairyAct", new ObjectPool<ProtoFairyAct>());
				    dict.Add("Proto80400348", new ObjectPool<Proto80400348>());
				    dict.Add("Proto80400349", new ObjectPool<Proto80400349>());
				    dict.Add("Proto10101708", new ObjectPool<Proto10101708>());
				    dict.Add("ProtoWeddingIcon", new ObjectPool<ProtoWeddingIcon>());
				    dict.Add("Proto50400112", new ObjectPool<Proto50400112>());
				    dict.Add("Proto80401012", new ObjectPool<Proto80401012>());
				    dict.Add("Proto50400110", new ObjectPool<Proto50400110>());
				    dict.Add("Proto80401010", new ObjectPool<Proto80401010>());
				    dict.Add("Proto50400117", new ObjectPool<Proto50400117>());
				    dict.Add("Proto50100507", new ObjectPool<Proto50100507>());
				    dict.Add("Proto50100504", new ObjectPool<Proto50100504>());
				    dict.Add("Proto50101707", new ObjectPool<Proto50101707>());
				    dict.Add("Proto50100501", new ObjectPool<Proto50100501>());
				    dict.Add("Proto50101702", new ObjectPool<Proto50101702>());
				    dict.Add("Proto51401402", new ObjectPool<Proto51401402>());
				    dict.Add("ProtoDailyRecord", new ObjectPool<ProtoDailyRecord>());
				    dict.Add("Proto51401401", new ObjectPool<Proto51401401>());
				    dict.Add("Proto50400804", new ObjectPool<Proto50400804>());
				    dict.Add("ProtoItem", new ObjectPool<ProtoItem>());
				    dict.Add("Proto80101502", new ObjectPool<Proto80101502>());
				    dict.Add("Proto80101503", new ObjectPool<Proto80101503>());
				    dict.Add("Proto80101501", new ObjectPool<Proto80101501>());
				    dict.Add("Proto80101506", new ObjectPool<Proto80101506>());
				    dict.Add("Proto80101507", new ObjectPool<Proto80101507>());
				    dict.Add("Proto51401901", new ObjectPool<Proto51401901>());
				    dict.Add("ProtoEquipPolishStruct", new ObjectPool<ProtoEquipPolishStruct>());
				    dict.Add("Proto11402403", new ObjectPool<Proto11402403>());
				    dict.Add("Proto80401305", new ObjectPool<Proto80401305>());
				    dict.Add("Proto10101003", new ObjectPool<Proto10101003>());
				    dict.Add("Proto80401303", new ObjectPool<Proto80401303>());
				    dict.Add("Proto80401302", new ObjectPool<Proto80401302>());
				    dict.Add("Proto80401301", new ObjectPool<Proto80401301>());
				    dict.Add("Proto11402402", new ObjectPool<Proto11402402>());
				    dict.Add("Proto10100613", new ObjectPool<Proto10100613>());
				    dict.Add("Proto10100611", new ObjectPool<Proto10100611>());
				    dict.Add("Proto10100616", new ObjectPool<Proto10100616>());
				    dict.Add("Proto10100617", new ObjectPool<Proto10100617>());
				    dict.Add("Proto10100614", new ObjectPool<Proto10100614>());
				    dict.Add("Proto10100615", new ObjectPool<Proto10100615>());
				    dict.Add("Proto10100618", new ObjectPool<Proto10100618>());
				    dict.Add("Proto10100619", new ObjectPool<Proto10100619>());
				    dict.Add("Proto80100406", new ObjectPool<Proto80100406>());
				    dict.Add("ProtoEquipPolishAttrInfo", new ObjectPool<ProtoEquipPolishAttrInfo>());
				    dict.Add("Proto11401102", new ObjectPool<Proto11401102>());
				    dict.Add("Proto50400600", new ObjectPool<Proto50400600>());
				    dict.Add("Proto11400618", new ObjectPool<Proto11400618>());
				    dict.Add("ProtoThreeObj", new ObjectPool<ProtoThreeObj>());
				    dict.Add("ProtoAchieveDetail", new ObjectPool<ProtoAchieveDetail>());
				    dict.Add("Proto81401706", new ObjectPool<Proto81401706>());
				    dict.Add("Proto11400402", new ObjectPool<Proto11400402>());
				    dict.Add("Proto11400405", new ObjectPool<Proto11400405>());
				    dict.Add("Proto10100157", new ObjectPool<Proto10100157>());
				    dict.Add("Proto11400409", new ObjectPool<Proto11400409>());
				    dict.Add("ProtoLMRole", new ObjectPool<ProtoLMRole>());
				    dict.Add("Proto11402902", new ObjectPool<Proto11402902>());
				    dict.Add("Proto50400007", new ObjectPool<Proto50400007>());
				    dict.Add("ProtoPeakWarRank", new ObjectPool<ProtoPeakWarRank>());
				    dict.Add("ProtoWorldBossRank", new ObjectPool<ProtoWorldBossRank>());
				    dict.Add("Proto10401303", new ObjectPool<Proto10401303>());
				    dict.Add("Proto51400119", new ObjectPool<Proto51400119>());
				    dict.Add("Proto50400931", new ObjectPool<Proto50400931>());
				    dict.Add("Proto50400932", new ObjectPool<Proto50400932>());
				    dict.Add("Proto50400933", new ObjectPool<Proto50400933>());
				    dict.Add("Proto10401305", new ObjectPool<Proto10401305>());
				    dict.Add("Proto50101411", new ObjectPool<Proto50101411>());
				    dict.Add("Proto51400619", new ObjectPool<Proto51400619>());
				    dict.Add("ProtoActRewardNotify", new ObjectPool<ProtoActRewardNotify>());
				    dict.Add("Proto51403002", new ObjectPool<Proto51403002>());
				    dict.Add("Proto11401461", new ObjectPool<Proto11401461>());
				    dict.Add("Proto50400308", new ObjectPool<Proto50400308>());
				    dict.Add("Proto80401404", new ObjectPool<Proto80401404>());
				    dict.Add("Proto50400307", new ObjectPool<Proto50400307>());
				    dict.Add("Proto50400306", new ObjectPool<Proto50400306>());
				    dict.Add("Proto51400618", new ObjectPool<Proto51400618>());
				    dict.Add("Proto80401401", new ObjectPool<Proto80401401>());
				    dict.Add("Proto80401402", new ObjectPool<Proto80401402>());
				    dict.Add("Proto80401403", new ObjectPool<Proto80401403>());
				    dict.Add("Proto80400403", new ObjectPool<Proto80400403>());
				    dict.Add("Proto80400402", new ObjectPool<Proto80400402>());
				    dict.Add("Proto80400401", new ObjectPool<Proto80400401>());
				    dict.Add("ProtoRoleInfo", new ObjectPool<ProtoRoleInfo>());
				    dict.Add("Proto51400610", new ObjectPool<Proto51400610>());
				    dict.Add("Proto51400611", new ObjectPool<Proto51400611>());
				    dict.Add("Proto51400612", new ObjectPool<Proto51400612>());
				    dict.Add("Proto51400614", new ObjectPool<Proto51400614>());
				    dict.Add("Proto51400615", new ObjectPool<Proto51400615>());
				    dict.Add("Proto51400616", new ObjectPool<Proto51400616>());
				    dict.Add("Proto51400617", new ObjectPool<Proto51400617>());
				    dict.Add("Proto10400116", new ObjectPool<Proto10400116>());
				    dict.Add("Proto81401751", new ObjectPool<Proto81401751>());
				    dict.Add("Proto10400114", new ObjectPool<Proto10400114>());
				    dict.Add("Proto10400112", new ObjectPool<Proto10400112>());
				    dict.Add("Proto81400111", new ObjectPool<Proto81400111>());
				    dict.Add("Proto10400110", new ObjectPool<Proto10400110>());
				    dict.Add("Proto10400111", new ObjectPool<Proto10400111>());
				    dict.Add("Proto10400118", new ObjectPool<Proto10400118>());
				    dict.Add("ProtoFBUseTimes", new ObjectPool<ProtoFBUseTimes>());
				    dict.Add("ProtoEquip", new ObjectPool<ProtoEquip>());
				    dict.Add("Proto50100648", new ObjectPool<Proto50100648>());
				    dict.Add("ProtoStatus", new ObjectPool<ProtoStatus>());
				    dict.Add("ProtoSysSetting", new ObjectPool<ProtoSysSetting>());
				    dict.Add("Proto11400702", new ObjectPool<Proto11400702>());
				    dict.Add("Proto11400703", new ObjectPool<Proto11400703>());
				    dict.Add("Proto50100645", new ObjectPool<Proto50100645>());
				    dict.Add("Proto50100644", new ObjectPool<Proto50100644>());
				    dict.Add("Proto11400704", new ObjectPool<Proto11400704>());
				    dict.Add("Proto50100646", new ObjectPool<Proto50100646>());
				    dict.Add("Proto80400406", new ObjectPool<Proto80400406>());
				    dict.Add("Proto50401010", new ObjectPool<Proto50401010>());
				    dict.Add("ProtoRpmRoleInfo", new ObjectPool<ProtoRpmRoleInfo>());
				    dict.Add("ProtoLeagueStoreApplyHis", new ObjectPool<ProtoLeagueStoreApplyHis>());
				    dict.Add("ProtoFlaunt", new ObjectPool<ProtoFlaunt>());
				    dict.Add("Proto80400308", new ObjectPool<Proto80400308>());
				    dict.Add("Proto80400309", new ObjectPool<Proto80400309>());
				    dict.Add("Proto11402202", new ObjectPool<Proto11402202>());
				    dict.Add("Proto11402204", new ObjectPool<Proto11402204>());
				    dict.Add("Proto10400117", new ObjectPool<Proto10400117>());
				    dict.Add("ProtoLeagueStoreApply", new ObjectPool<ProtoLeagueStoreApply>());
				    dict.Add("ProtoTravelTeamer", new ObjectPool<ProtoTravelTeamer>());
				    dict.Add("Proto80400306", new ObjectPool<Proto80400306>());
				    dict.Add("Proto51400504", new ObjectPool<Proto51400504>());
				    dict.Add("Proto51400506", new ObjectPool<Proto51400506>());
				    dict.Add("Proto51400507", new ObjectPool<Proto51400507>());
				    dict.Add("Proto51400501", new ObjectPool<Proto51400501>());
				    dict.Add("Proto51400502", new ObjectPool<Proto51400502>());
				    dict.Add("ProtoSMBattleRankRec", new ObjectPool<ProtoSMBattleRankRec>());
				    dict.Add("Proto51400508", new ObjectPool<Proto51400508>());
				    dict.Add("Proto50101801", new ObjectPool<Proto50101801>());
				    dict.Add("Proto50101802", new ObjectPool<Proto50101802>());
				    dict.Add("Proto10400113", new ObjectPool<Proto10400113>());
				    dict.Add("Proto10101522", new ObjectPool<Proto10101522>());
				    dict.Add("Proto10101521", new ObjectPool<Proto10101521>());
				    dict.Add("Proto81401408", new ObjectPool<Proto81401408>());
				    dict.Add("Proto81401405", new ObjectPool<Proto81401405>());
				    dict.Add("Proto81401407", new ObjectPool<Proto81401407>());
				    dict.Add("Proto81401406", new ObjectPool<Proto81401406>());
				    dict.Add("Proto81401401", new ObjectPool<Proto81401401>());
				    dict.Add("Proto10401402", new ObjectPool<Proto10401402>());
				    dict.Add("ProtoWing", new ObjectPool<ProtoWing>());
				    dict.Add("Proto10400934", new ObjectPool<Proto10400934>());
				    dict.Add("Proto51402204", new ObjectPool<Proto51402204>());
				    dict.Add("Proto51401001", new ObjectPool<Proto51401001>());
				    dict.Add("Proto51401003", new ObjectPool<Proto51401003>());
				    dict.Add("Proto10400930", new ObjectPool<Proto10400930>());
				    dict.Add("Proto10400931", new ObjectPool<Proto10400931>());
				    dict.Add("Proto10400932", new ObjectPool<Proto10400932>());
				    dict.Add("Proto10400933", new ObjectPool<Proto10400933>());
				    dict.Add("Proto51401441", new ObjectPool<Proto51401441>());
				    dict.Add("ProtoShoutDetail", new ObjectPool<ProtoShoutDetail>());
				    dict.Add("Proto80100901", new ObjectPool<Proto80100901>());
				    dict.Add("Proto81400201", new ObjectPool<Proto81400201>());
				    dict.Add("Proto81400202", new ObjectPool<Proto81400202>());
				    dict.Add("Proto81400203", new ObjectPool<Proto81400203>());
				    dict.Add("Proto11400001", new ObjectPool<Proto11400001>());
				    dict.Add("Proto50401302", new ObjectPool<Proto50401302>());
				    dict.Add("Proto11400002", new ObjectPool<Proto11400002>());
				    // These short-numbered names are listed out of numeric order. That is
				    // harmless, because the array built after this list is sorted and the
				    // dictionary's own order is never used for lookups.
				    dict.Add("Proto10005", new ObjectPool<Proto10005>());
				    dict.Add("Proto10004", new ObjectPool<Proto10004>());
				    dict.Add("Proto10006", new ObjectPool<Proto10006>());
				    dict.Add("Proto10001", new ObjectPool<Proto10001>());
				    dict.Add("Proto11400008", new ObjectPool<Proto11400008>());
				    dict.Add("Proto10003", new ObjectPool<Proto10003>());
				    dict.Add("Proto10002", new ObjectPool<Proto10002>());
				    dict.Add("Proto80400378", new ObjectPool<Proto80400378>());
				    dict.Add("Proto80400375", new ObjectPool<Proto80400375>());
				    dict.Add("Proto10600105", new ObjectPool<Proto10600105>());
				    dict.Add("Proto80400376", new ObjectPool<Proto80400376>());
				    dict.Add("Proto80400371", new ObjectPool<Proto80400371>());
				    dict.Add("Proto10600102", new ObjectPool<Proto10600102>());
				    dict.Add("Proto10600101", new ObjectPool<Proto10600101>());
				    dict.Add("Proto80400372", new ObjectPool<Proto80400372>());
				    dict.Add("Proto50400901", new ObjectPool<Proto50400901>());
				    dict.Add("Proto50400903", new ObjectPool<Proto50400903>());
				    dict.Add("Proto81400912", new ObjectPool<Proto81400912>());
				    dict.Add("Proto50400909", new ObjectPool<Proto50400909>());
				    dict.Add("Proto50101101", new ObjectPool<Proto50101101>());
				    dict.Add("Proto11402101", new ObjectPool<Proto11402101>());
				    dict.Add("Proto11402104", new ObjectPool<Proto11402104>());
				    dict.Add("ProtoNearRole", new ObjectPool<ProtoNearRole>());
				    dict.Add("Proto51400009", new ObjectPool<Proto51400009>());
				    dict.Add("Proto51400008", new ObjectPool<Proto51400008>());
				    dict.Add("ProtoLeagueShop", new ObjectPool<ProtoLeagueShop>());
				    dict.Add("Proto51400003", new ObjectPool<Proto51400003>());
				    dict.Add("Proto10400710", new ObjectPool<Proto10400710>());
				    dict.Add("Proto10700101", new ObjectPool<Proto10700101>());
				    dict.Add("Proto51400007", new ObjectPool<Proto51400007>());
				    dict.Add("Proto51400006", new ObjectPool<Proto51400006>());
				    dict.Add("Proto10400307", new ObjectPool<Proto10400307>());
				    dict.Add("Proto10400306", new ObjectPool<Proto10400306>());
				    dict.Add("Proto11400520", new ObjectPool<Proto11400520>());
				    dict.Add("Proto11400521", new ObjectPool<Proto11400521>());
				    dict.Add("Proto10400303", new ObjectPool<Proto10400303>());
				    dict.Add("Proto10400302", new ObjectPool<Proto10400302>());
				    dict.Add("Proto11400524", new ObjectPool<Proto11400524>());
				    dict.Add("ProtoPackageItem", new ObjectPool<ProtoPackageItem>());
				    dict.Add("ProtoDivineRecord", new ObjectPool<ProtoDivineRecord>());
				    dict.Add("ProtoBrotherInfo", new ObjectPool<ProtoBrotherInfo>());
				    dict.Add("Proto50200006", new ObjectPool<Proto50200006>());
				    dict.Add("Proto50200007", new ObjectPool<Proto50200007>());
				    dict.Add("Proto50200004", new ObjectPool<Proto50200004>());
				    dict.Add("Proto50200005", new ObjectPool<Proto50200005>());
				    dict.Add("Proto10100407", new ObjectPool<Proto10100407>());
				    dict.Add("Proto10100406", new ObjectPool<Proto10100406>());
				    dict.Add("Proto10100405", new ObjectPool<Proto10100405>());
				    dict.Add("Proto80200001", new ObjectPool<Proto80200001>());
				    dict.Add("Proto51400409", new ObjectPool<Proto51400409>());
				    dict.Add("Proto80200003", new ObjectPool<Proto80200003>());
				    dict.Add("Proto80200002", new ObjectPool<Proto80200002>());
				    dict.Add("Proto80200004", new ObjectPool<Proto80200004>());
				    dict.Add("Proto80200007", new ObjectPool<Proto80200007>());
				    dict.Add("Proto80200006", new ObjectPool<Proto80200006>());
				    dict.Add("ProtoMagicWeapon", new ObjectPool<ProtoMagicWeapon>());
				    dict.Add("Proto80400368", new ObjectPool<Proto80400368>());
				    dict.Add("Proto51401806", new ObjectPool<Proto51401806>());
				    dict.Add("Proto80400369", new ObjectPool<Proto80400369>());
				    dict.Add("Proto50700101", new ObjectPool<Proto50700101>());
				    // Removing a line such as this one makes find_key_index return -1 for that
				    // name. create_instance then returns null, and Deserialize with that name
				    // throws NullReferenceException when it calls msg.Deserialize.
				    dict.Add("SecretTShopItem", new ObjectPool<SecretTShopItem>());
				    dict.Add("Proto80400367", new ObjectPool<Proto80400367>());
				    dict.Add("Proto80400111", new ObjectPool<Proto80400111>());
				    dict.Add("ProtoBaseBeastInfo", new ObjectPool<ProtoBaseBeastInfo>());
				    dict.Add("Proto80400113", new ObjectPool<Proto80400113>());
				    dict.Add("Proto80400112", new ObjectPool<Proto80400112>());
				    dict.Add("Proto80400115", new ObjectPool<Proto80400115>());
				    dict.Add("Proto80400114", new ObjectPool<Proto80400114>());
				    dict.Add("Proto80400116", new ObjectPool<Proto80400116>());
				    dict.Add("Proto80400365", new ObjectPool<Proto80400365>());
				    dict.Add("ProtoKiller", new ObjectPool<ProtoKiller>());
				    dict.Add("Proto11400354", new ObjectPool<Proto11400354>());
				    dict.Add("Proto11400357", new ObjectPool<Proto11400357>());
				    dict.Add("Proto11400356", new ObjectPool<Proto11400356>());
				    dict.Add("Proto10100408", new ObjectPool<Proto10100408>());
				    dict.Add("ProtoMarketItem", new ObjectPool<ProtoMarketItem>());
				    dict.Add("Proto11403003", new ObjectPool<Proto11403003>());
				    dict.Add("Proto80400231", new ObjectPool<Proto80400231>());
				    dict.Add("Proto80403002", new ObjectPool<Proto80403002>());
				    dict.Add("Proto51400344", new ObjectPool<Proto51400344>());
				    dict.Add("Proto80403001", new ObjectPool<Proto80403001>());
				    dict.Add("Proto51402403", new ObjectPool<Proto51402403>());
				    dict.Add("Proto51402402", new ObjectPool<Proto51402402>());
				    dict.Add("Proto80400233", new ObjectPool<Proto80400233>());
				    dict.Add("Proto50101522", new ObjectPool<Proto50101522>());
				    dict.Add("Proto50101521", new ObjectPool<Proto50101521>());
				    dict.Add("Proto51402404", new ObjectPool<Proto51402404>());
				    dict.Add("Proto11401514", new ObjectPool<Proto11401514>());
				    dict.Add("Proto11401512", new ObjectPool<Proto11401512>());
				    dict.Add("Proto80400235", new ObjectPool<Proto80400235>());
				    dict.Add("ProtoRankRecord", new ObjectPool<ProtoRankRecord>());
				    dict.Add("Proto50400911", new ObjectPool<Proto50400911>());
				    dict.Add("ProtoShoutItem", new ObjectPool<ProtoShoutItem>());
				    dict.Add("Proto11401452", new ObjectPool<Proto11401452>());
				    dict.Add("Proto81401901", new ObjectPool<Proto81401901>());
				    dict.Add("Proto11499999", new ObjectPool<Proto11499999>());
				    dict.Add("ProtoCBowlItemType", new ObjectPool<ProtoCBowlItemType>());
				    dict.Add("Proto51401708", new ObjectPool<Proto51401708>());
				    dict.Add("ProtoAreaRecord", new ObjectPool<ProtoAreaRecord>());
				    dict.Add("Proto51401101", new ObjectPool<Proto51401101>());
				    dict.Add("Proto11401804", new ObjectPool<Proto11401804>());
				    dict.Add("Proto51400621", new ObjectPool<Proto51400621>());
				    dict.Add("Proto51400620", new ObjectPool<Proto51400620>());
				    dict.Add("Proto51400623", new ObjectPool<Proto51400623>());
				    dict.Add("Proto81401705", new ObjectPool<Proto81401705>());
				    dict.Add("Proto81401703", new ObjectPool<Proto81401703>());
				    dict.Add("Proto50100163", new ObjectPool<Proto50100163>());
				    dict.Add("Proto11402201", new ObjectPool<Proto11402201>());
				    dict.Add("Proto51400411", new ObjectPool<Proto51400411>());
				    dict.Add("ProtoEquipPolish", new ObjectPool<ProtoEquipPolish>());
				    dict.Add("ProtoMailInfo", new ObjectPool<ProtoMailInfo>());
				    dict.Add("ProtoHookSkill", new ObjectPool<ProtoHookSkill>());
				    dict.Add("Proto50100614", new ObjectPool<Proto50100614>());
				    dict.Add("Proto50100615", new ObjectPool<Proto50100615>());
				    dict.Add("Proto81401202", new ObjectPool<Proto81401202>());
				    dict.Add("Proto11401601", new ObjectPool<Proto11401601>());
				    dict.Add("Proto11401602", new ObjectPool<Proto11401602>());
				    dict.Add("ProtoLeagueMember", new ObjectPool<ProtoLeagueMember>());
				    dict.Add("ProtoMagicalRecord", new ObjectPool<ProtoMagicalRecord>());
				    dict.Add("ProtoCustomerSVCRecord", new ObjectPool<ProtoCustomerSVCRecord>());
				    dict.Add("Proto11400120", new ObjectPool<Proto11400120>());
				    dict.Add("Proto11400121", new ObjectPool<Proto11400121>());
				    dict.Add("Proto80400230", new ObjectPool<Proto80400230>());
				    dict.Add("Proto51400347", new ObjectPool<Proto51400347>());
				    dict.Add("Proto50100641", new ObjectPool<Proto50100641>());
				    dict.Add("Proto51400345", new ObjectPool<Proto51400345>());
				    dict.Add("Proto80400234", new ObjectPool<Proto80400234>());
				    dict.Add("Proto51400343", new ObjectPool<Proto51400343>());
				    dict.Add("Proto80400236", new ObjectPool<Proto80400236>());
				    dict.Add("ProtoMallList", new ObjectPool<ProtoMallList>());
				    dict.Add("Proto80400331", new ObjectPool<Proto80400331>());
				    dict.Add("Proto80400333", new ObjectPool<Proto80400333>());
				    dict.Add("Proto80400332", new ObjectPool<Proto80400332>());
				    dict.Add("Proto80400335", new ObjectPool<Proto80400335>());
				    dict.Add("Proto80400334", new ObjectPool<Proto80400334>());
				    dict.Add("Proto80400337", new ObjectPool<Proto80400337>());
				    dict.Add("Proto80400336", new ObjectPool<Proto80400336>());
				    dict.Add("Proto80400339", new ObjectPool<Proto80400339>());
				    dict.Add("Proto80400338", new ObjectPool<Proto80400338>());
				    dict.Add("Proto81401201", new ObjectPool<Proto81401201>());
				    dict.Add("Proto50400920", new ObjectPool<Proto50400920>());
				    dict.Add("Proto50100801", new ObjectPool<Proto50100801>());
				    // Last registration. Any new entry must be added before the arrays below are
				    // sized from dict.Count, or it will never reach the sorted tables.
				    dict.Add("ProtoLimitTimeLabel", new ObjectPool<ProtoLimitTimeLabel>());
            
            // Both arrays get exactly dict.Count slots, one per registered name. Here that is
            // 1064, so indices run from 0 to 1063.
            m_sort_key_list = new string[dict.Count];
            m_sort_pool_list = new IPool[dict.Count];

            // i counts the keys copied so far and ends equal to dict.Count, filling every slot of
            // m_sort_key_list.
            int i = 0;
            // A Dictionary gives no ordering guarantee when enumerated. Only the set of keys is
            // taken here, and the Array.Sort that follows imposes the order the search needs.
            foreach (KeyValuePair<string, IPool> p in dict)
            {
                m_sort_key_list[i++] = p.Key;
            }

            // Array.Sort on a string array uses the default string comparer, which is
            // culture-sensitive under the current culture. That matches string.Compare(string,
            // string) in find_key_index. The lookups assume the culture in effect now is still in
            // effect when they run.
            Array.Sort(m_sort_key_list);
            // Second pass: for each sorted name, fetch its pool from the dictionary, so that index
            // k of both arrays describes the same registration.
            for(int k=0; k<m_sort_key_list.Length; k++)
            {
                // The key always exists because it was copied from dict itself, so this indexer
                // cannot throw KeyNotFoundException. The dictionary is local and is discarded when
                // Init returns; only the two arrays keep the pools.
                m_sort_pool_list[k] = dict[m_sort_key_list[k]];
            }
        }

        /// <summary>
        /// Binary search over m_sort_key_list. Returns the index of type_name, valid for both
        /// sorted arrays, or -1 when the name is not registered. It needs Init to have run; before
        /// that the array is null and reading Length throws.
        /// </summary>
        public int find_key_index (string type_name)
        {
            // The search window is [start, len): start is inclusive, and len, despite its name, is
            // the exclusive end of the window rather than a length.
            int start = 0;
            int len = m_sort_key_list.Length;
            // half is the probe index and val holds the comparison result; both are overwritten on
            // each pass of the loop.
            int half = 0;
            int val = 0;
            
            // Loop invariant: if type_name is present, its index lies in [start, len). The loop
            // stops when the window is empty, which happens immediately when the array has no
            // entries.
            while (start < len)
            {
                // Midpoint written as an offset from start, so start and len are never added
                // together. Example with 1064 names: the first probe is (1064-0)/2+0 = 532. If the
                // name sorts after that key, start becomes 533 and the next probe is
                // (1064-533)/2+533 = 265+533 = 798. At most 11 probes are needed for 1064 entries.
                half = (len - start) / 2 + start;
                // Negative when type_name sorts before the probed key, positive when after, 0 on
                // an exact match. A null type_name compares as less than every string, so the
                // window shrinks to the left until it is empty and the method returns -1 without
                // throwing.
                val = string.Compare(type_name, m_sort_key_list[half]);
                if (0 == val)
                {
                    // Found: the same index selects the pool in m_sort_pool_list.
                    return half;
                }
                else if (val<0)
                {
                    // type_name lies to the left, so the probed index and everything after it
                    // leave the window.
                    len  = half;
                }
                else
                {
                    // type_name lies to the right; the probed index is already ruled out, so the
                    // window starts one past it.
                    start = half + 1;
                }
            }
            // The window emptied without a match, meaning the name is not registered, is null, or
            // is spelled differently (including case).
            return -1;
        }

        /// <summary>
        /// Resolves the name to its pool and returns an object popped from it, typed as
        /// ProtoMessage. Returns null for an unregistered name, and also when the popped object is
        /// not a ProtoMessage, because of the "as" cast.
        /// </summary>
        public ProtoMessage create_instance(string type_name)
        {
            int key_index = find_key_index(type_name);
            if (key_index < 0)
            {
                return null;
            }

            // pop() returns the pool's object as IPool exposes it; "as ProtoMessage" turns a
            // non-message type into null instead of throwing InvalidCastException.
            return m_sort_pool_list[key_index].pop() as ProtoMessage;
        }

        /// <summary>
        /// Hands msg back to the pool registered under type_name. Returns 0 when the name is found
        /// and -1 when it is not; on -1, msg is not stored anywhere by this method. T must be the
        /// exact type the pool was created for in Init, not a base or derived type.
        /// </summary>
        public int recycle_instance<T>(string type_name, T msg)
            where T:IObjectInPool, new()
        {
            int key_index = find_key_index(type_name);
            if (key_index < 0)
            {
                return -1;
            }
            // Generic classes are invariant, so the cast succeeds only when T is the generic
            // argument used for this name in Init. With any other T, pool is null and the push on
            // the next line throws NullReferenceException even though the name was found.
            ObjectPool<T> pool = m_sort_pool_list[key_index] as ObjectPool<T>;
            // msg is passed on as is. This method does not reset its fields, so any clearing has
            // to happen in the pool or in the type itself.
            pool.push(msg);
            return 0;
        }

        /// <summary>
        /// One writer-stream pool per factory, created with the object. Init does not recreate it,
        /// so writers pooled here survive a second Init call.
        /// </summary>
        private ObjectPool<ProtoWriterStream> m_writer_pool = new ObjectPool<ProtoWriterStream>();
        /// <summary>
        /// Exposes the writer pool itself rather than a copy, so callers and Serialize pop from the
        /// same pool.
        /// </summary>
        public ObjectPool<ProtoWriterStream> writer_pool()
        {
            return m_writer_pool;
        }

        /// <summary>
        /// Reader-stream counterpart of m_writer_pool, used by Deserialize. It too is created once
        /// per factory and kept across Init calls.
        /// </summary>
        private ObjectPool<ProtoReaderStream> m_reader_pool = new ObjectPool<ProtoReaderStream>();
        public ObjectPool<ProtoReaderStream> reader_pool()
        {
            return m_reader_pool;
        }

        /// <summary>
        /// Block pool created with the factory and reachable only through block_pool().
        /// </summary>
        private BlockPool m_block_pool = new BlockPool();
        public BlockPool block_pool()
        {
            return m_block_pool;
        }

        /// <summary>
        /// Writes val into stream: it takes a writer from the pool, binds it to the stream, lets
        /// the message serialise itself, then flushes and disposes the writer.
        /// </summary>
        public void Serialize(MemoryStream stream, ProtoMessage val)
        {
            // The writer comes from the shared pool rather than from new, so repeated calls can
            // reuse writer objects.
            ProtoWriterStream st = writer_pool().pop();
            // Binds the pooled writer to this call's MemoryStream; the writer keeps no fixed
            // target of its own between uses.
            st.set_stream(stream);

            // The message decides what bytes to emit. A null val throws NullReferenceException
            // here, after a writer has been popped, and Flush and Dispose are then skipped because
            // there is no try/finally.
            val.Serialize(st);
            // Flush comes before Dispose so that anything the writer still holds is pushed to the
            // stream before the writer is released. Reversing these two calls would flush a writer
            // that is already disposed.
            st.Flush();
            st.Dispose();
        }

        /// <summary>
        /// Reads one message of the named type from stream. It takes a fresh instance from that
        /// type's pool, binds a pooled reader to the stream, and lets the message fill itself. For
        /// an unregistered name, create_instance returns null and the msg.Deserialize call below
        /// throws NullReferenceException after a reader has already been popped.
        /// </summary>
        public ProtoMessage Deserialize(MemoryStream stream, string type_name)
        {
            // The message is taken before the reader, so an unknown type_name is detected before
            // any reader is used, although the failure only surfaces when msg is dereferenced.
            ProtoMessage msg = create_instance(type_name);

            ProtoReaderStream st = reader_pool().pop();
            st.set_stream(stream);

            // Field values come entirely from the stream through the message's own Deserialize.
            // Nothing in this method resets the pooled instance first.
            msg.Deserialize(st);

            // Dispose runs only when msg.Deserialize returns normally; an exception thrown while
            // reading skips it.
            st.Dispose();

            // The caller receives the pooled instance and can later return it with
            // recycle_instance, using the same type_name.
            return msg;
        }

        /// <summary>
        /// Adapter with a (Stream, object, Type) signature. value is ignored, and the pool key is
        /// type.Name, the simple name without namespace. A name with generic arity such as
        /// "List`1", or a nested type's outer name, must match a key exactly to be found.
        /// </summary>
        public ProtoMessage Deserialize(Stream stream, object value, Type type)
        {
            // "as MemoryStream" gives null for any other kind of Stream, and that null is what
            // reaches set_stream inside the overload above.
            return Deserialize(stream as MemoryStream, type.Name);
        }
    }
}
