namespace MSG
{
    /// <summary>
    /// get_type of the look configs (AvatarBorderConfig, SummonerFigureConfig, PedestalConfig,
    /// MagicContainerConfig): how a look is got; 3 can be bought, as in FigureBuyFilterUI.
    /// </summary>
    public enum AvatarOrderType
    {
        GOTEMBLEM_TYPE_EXCHANGE = 1,
        GOTEMBLEM_TYPE_LEVEL = 2,
        GOTEMBLEM_TYPE_BUY = 3,
    }
}
