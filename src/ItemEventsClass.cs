namespace Talnoren
{
    /// <summary>
    /// The module's Outlook item events. Every job runs through the application's events, so it adds
    /// nothing to its base yet.
    /// </summary>
    class ItemEventsClass : AddinExpress.MSO.ADXOutlookItemEvents
    {
        public ItemEventsClass(AddinExpress.MSO.ADXAddinModule __module)
            : base(__module)
        {
        }
    }
}
