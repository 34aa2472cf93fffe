/*
 * Holds the category choices; each is its literal passed through Module1.SERT, which returns the
 * text unchanged, so the values compared are these literals.
 */
namespace Obsalin
{
    public static class EConstants
    {
        /// <summary>The categories; GetCategoryId compares with these same values.</summary>
        public static readonly object[] LstAlroRenCategory =
        {
            Module1.SERT("　꘯㝊ꒀ鑄죞ՐՆսՊՒրմԾėułԴԵԶлԶԲճԾհռսնՏռսնսՈսծՕսʪǶȶȶ澚欟ﶯ寨᠄뺐ʪʪʪǶǶǶʦǫǻǺǰǹǲˮǲʯǰºǰǾ", 308512105),
            Module1.SERT("覂曀墈ฤ纬滂鍘橨릩Ԙښ箊餹飺졫蓗ꆋ little kidsְչհյըְդזծծէԬախորղֳղդժեծյհեէհձցթ岯꽠嶧\uf7be悽䧤줜⯃稀졂敺Ϻڻښ漢㽛ꤕ슈겮䒳獿ʮǳǻǲʦǶǫǴŻήʮ댆毺혲＂蓵뵚鞁赊쑶뤃柹ʪŮǭǰʫŻǹʪŲǳţʺŮƵʾƴǼ", 1007809509),
        };
    }
}
