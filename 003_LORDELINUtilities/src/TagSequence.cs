namespace LORDELIN.Utilities
{
    //=========================================================================================================
    public static class TagSequence
    {
    }   // class TagSequence
}   // LORDELIN.Utilities
