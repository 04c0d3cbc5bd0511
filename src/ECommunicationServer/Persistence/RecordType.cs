namespace ECommunicationServer.Persistence
{
	/// <summary>
	/// Specifies type of persisted record
	/// </summary>
	public enum RecordType
	{
    /// <summary>
    /// Služba pro B2B, která na vstupu vyžaduje číslo pojištěnce, na výstupu vrací stav pojištění pojištěnce.
    /// </summary>
    stavPojisteniB2B = 1,
    /// <summary>
    /// Služba pro B2B, která na vstupu vyžaduje IČP, na výstupu vrací struktuku smluv.
    /// </summary>
    stavSmlouvyICPICPPB2B = 2,
    /// <summary>
    /// Služba pro B2B v Kapitaci, jež na vstupu přijímá číslo pojištěnce a na výstupu vrací záznam
    /// </summary>
    InfoRegPojKeKapitaciB2B = 3,
    /// <summary>
    /// Stored numbers identify record types in the cache, so existing values must never be
    /// renumbered.
    /// </summary>
    RegistracePojistencePZSB2B = 4,
  }
}
