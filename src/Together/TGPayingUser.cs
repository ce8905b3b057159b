/*
 * Payment tiers ordered by size, from 0 for non-paying up to 3 for large payers.
 */
namespace Together
{
    // 付费用户的划分
    public enum TGPayingUser
    {
        TGNonPayingUser,                     // 非付费用户      
        TGSmallPaymentUser,                  // 小额付费用户     
        TGMediumPaymentUser,                 // 中等付费用户  
        TGLargePaymentUser,                  // 大额付费用户
    }
}
