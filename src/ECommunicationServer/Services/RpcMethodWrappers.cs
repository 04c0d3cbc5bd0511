/*
 * Wraps six B2B web service calls so that each one is traced through System.Diagnostics. Every
 * class derives from WebMethodWrapper, passes a service name to its base constructor and overrides
 * ProcessRequestInternal. That method receives a service object and a request, traces entry with
 * the endpoint URL, traces client certificates and most request fields, calls the service, traces
 * the response tree and returns the response unchanged. Exceptions from the call are traced and
 * rethrown, so callers still see the original failure. Each class has two static BooleanSwitch
 * fields: one for call boundary lines and one for data lines.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace ECommunicationServer.Services {
    /// <summary>
    /// Wrapper to provide call of B2B web service to send capitation registration.
    /// </summary>
    internal class InfoRegPojKeKapitaciB2BWebMethodWrapper : WebMethodWrapper<ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference.InfoRegPojKeKapitaciB2B, ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference.kapitacniRegistrace, ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference.kapitacniRegistraceResponse> {
        /// <summary>
        /// Passes this wrapper's service name to the base class; the string is the type name
        /// without the WebMethodWrapper suffix.
        /// </summary>
        public InfoRegPojKeKapitaciB2BWebMethodWrapper() : base("InfoRegPojKeKapitaciB2B") { }

        /// <summary>
        /// Runs one capitation registration call. Trace lines are pipe-separated: the bracketed
        /// switch name, a step tag, a round-trip ISO 8601 local timestamp from the "o" format, then
        /// the values. Tags starting with + and - mark entry to and exit from this method.
        /// </summary>
        protected override ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference.kapitacniRegistraceResponse ProcessRequestInternal(ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference.InfoRegPojKeKapitaciB2B service, ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference.kapitacniRegistrace request) {
            // Logs the endpoint URL and the request's ToString text; a null service throws here,
            // before any trace line is written.
            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+ProcessRequestInternal|{DateTime.Now.ToString("o")}|{service.Url}|{request}");
            // The interpolated message is built before WriteLineIf checks the switch, so request
            // fields are read even with tracing off. A null request therefore throws here, outside
            // the try block, with no Ex line. kDatuSpecified sits next to kDatu because, under
            // XmlSerializer's Specified pattern, kDatu is only serialized when that flag is true.
            Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|request|{DateTime.Now.ToString("o")}|{request.cisloPojistence}|{request.kDatu}|{request.kDatuSpecified}");
            // Each client certificate is logged by serial number, hash and subject so the identity
            // used for the call can be matched in the trace; the loop runs whether or not the data
            // switch is on.
            foreach (var cert in service.ClientCertificates) {
                Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|service.clientCert|{DateTime.Now.ToString("o")}|{cert.GetSerialNumberString()}|{cert.GetCertHashString()}|{cert.Subject}");
            }
            // Only the service call and the response tracing are inside the try, so only their
            // failures produce an Ex line.
            try {
                // Blocking call to the remote service. A null response makes the next line throw,
                // and that exception is traced and rethrown like a service fault.
                var response = service.process(request);
                Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|response|{DateTime.Now.ToString("o")}|{response.stavVyrizeniPozadavku}");
                // The capitation block and each nested code and name pair are logged only when not
                // null, because dereferencing them unguarded would throw inside the try and turn a
                // valid response into an exception.
                if (response.kapitace != null) {
                    Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|response.kapitace|{DateTime.Now.ToString("o")}|{response.kapitace.cisloPojistence}|{response.kapitace.datumRegistrace}|{response.kapitace.ICP}|{response.kapitace.ICZ}|{response.kapitace.nazevSZZ}|{response.kapitace.odbornost}");
                    if (response.kapitace.odbornost != null) {
                        Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|response.kapitace.odbornost|{DateTime.Now.ToString("o")}|{response.kapitace.odbornost.kod}|{response.kapitace.odbornost.nazev}");
                    }
                    if (response.kapitace.uzemniPracoviste != null) {
                        Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|response.kapitace.uzemniPracoviste|{DateTime.Now.ToString("o")}|{response.kapitace.uzemniPracoviste.kod}|{response.kapitace.uzemniPracoviste.nazev}");
                    }
                    if (response.kapitace.zdravotniPojistovna != null) {
                        Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|response.kapitace.zdravotniPojistovna|{DateTime.Now.ToString("o")}|{response.kapitace.zdravotniPojistovna.kod}|{response.kapitace.zdravotniPojistovna.zkratka}");
                    }
                }
                // The exit line comes after all data lines, so in the trace it closes the group of
                // lines for this call.
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-ProcessRequestInternal|{DateTime.Now.ToString("o")}|{response}");
                return response;
            } catch (Exception ex) {
                // Logs the full exception text, including type, message and stack trace, under the
                // boundary switch rather than the data switch.
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|Ex|{DateTime.Now.ToString("o")}|{ex}");
                // A bare throw rethrows the same exception with its original stack trace, so this
                // wrapper adds a trace line and leaves the outcome unchanged.
                throw;
            }
        }

        /// <summary>
        /// Switch for entry, exit and exception lines, named after the lowercased type name, for
        /// example inforegpojkekapitacib2bwebmethodwrapper. The default value "1" turns it on
        /// unless configuration sets another value.
        /// </summary>
        static BooleanSwitch ssIntf = new BooleanSwitch(typeof(InfoRegPojKeKapitaciB2BWebMethodWrapper).Name.ToLowerInvariant(), $"Protokoluje rozhranni {typeof(InfoRegPojKeKapitaciB2BWebMethodWrapper)}", "1");
        /// <summary>
        /// Switch for field-level lines. "Data" is appended after lowercasing, so the suffix keeps
        /// its capital D. Data lines are still prefixed with ssIntf's display name, so both
        /// switches write under the same bracketed tag.
        /// </summary>
        static BooleanSwitch ssIntfData = new BooleanSwitch(typeof(InfoRegPojKeKapitaciB2BWebMethodWrapper).Name.ToLowerInvariant()+"Data", $"Protokoluje data rozhranni {typeof(InfoRegPojKeKapitaciB2BWebMethodWrapper)}", "1");
    }

    /// <summary>
    /// Wrapper to provide call of B2B web service to verify provided care.
    /// </summary>
    internal class OvereniPoskytnutePeceB2BWebMethodWrapper : WebMethodWrapper<ECommunicationServer.Services.OvereniPoskytnutePeceWebReference.OvereniPoskytnutePeceB2B, ECommunicationServer.Services.OvereniPoskytnutePeceWebReference.overeniPoskytnutePeceTyp, ECommunicationServer.Services.OvereniPoskytnutePeceWebReference.overeniPoskytnutePeceOdpovedTyp> {
        /// <summary>
        /// Passes the care verification service name to the base class.
        /// </summary>
        public OvereniPoskytnutePeceB2BWebMethodWrapper() : base("OvereniPoskytnutePeceB2B") { }

        /// <summary>
        /// Verifies provided care. Every request field is read through ?., so a request with a null
        /// body logs empty values instead of throwing, although a null request still throws while
        /// the entry message is built.
        /// </summary>
        protected override ECommunicationServer.Services.OvereniPoskytnutePeceWebReference.overeniPoskytnutePeceOdpovedTyp ProcessRequestInternal(ECommunicationServer.Services.OvereniPoskytnutePeceWebReference.OvereniPoskytnutePeceB2B service, ECommunicationServer.Services.OvereniPoskytnutePeceWebReference.overeniPoskytnutePeceTyp request) {
            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+ProcessRequestInternal|{DateTime.Now.ToString("o")}|{service.Url}|{request}");
            // kodyPece becomes a comma-joined list, or empty when the array is null. The care-code
            // group is written by its XML name only when the pattern match finds a value and is
            // otherwise empty. lokalizace goes through GetLokalizaceCode.
            Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|request|{DateTime.Now.ToString("o")}|{request.teloPozadavku?.cisloPojistence}|{String.Join(",",request.teloPozadavku?.kodyPece??new string[0])}|{GetLokalizaceCode(request.teloPozadavku?.lokalizace)}|{(request.teloPozadavku?.skupinaKoduPece is ECommunicationServer.Services.OvereniPoskytnutePeceWebReference.overeniPoskytnutePeceTeloTypSkupinaKoduPece skupina ? GetXmlEnum(skupina) : "")}");
            foreach (var cert in service.ClientCertificates) {
                Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|service.clientCert|{DateTime.Now.ToString("o")}|{cert.GetSerialNumberString()}|{cert.GetCertHashString()}|{cert.Subject}");
            }
            try {
                // This is the only wrapper here whose service method is overeniPoskytnutePece; the
                // other five call process.
                var response = service.overeniPoskytnutePece(request);
                // casOdpovedi is formatted only when casOdpovediSpecified is true; otherwise the
                // field is left empty rather than logging the default DateTime.
                Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|response|{DateTime.Now.ToString("o")}|{(response.casOdpovediSpecified? response.casOdpovedi.ToString("o") :"")}|{response.idZpravy}|{response.poradiOdpovedi}|{response.stavVyrizeniPozadavku}");
                if (response.teloOdpovedi != null) {
                    // Indices o and e are written into the step tag so each line maps to its array
                    // position, for example response.teloOdpovedi[1].evidovanaUznanaPece[0].
                    for (int o = 0; o < response.teloOdpovedi.Length; o++) {
                        var odp=response.teloOdpovedi[o];
                        // Logs the care code, the peceEvidovana flag and how many recognised care
                        // entries follow, which is 0 when that array is null.
                        Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|response.teloOdpovedi[{o}]|{DateTime.Now.ToString("o")}|{odp.kodPece}|{odp.peceEvidovana.ToString()}|{odp.evidovanaUznanaPece?.Length ?? 0}");
                        // A null evidovanaUznanaPece array skips the inner loop, matching the 0
                        // count logged above.
                        if (odp.evidovanaUznanaPece != null) {
                            for (int e = 0; e < odp.evidovanaUznanaPece.Length; e++) {
                                var ev = odp.evidovanaUznanaPece[e];
                                // The date uses the "o" format; the location is converted to a
                                // single code string by GetLokalizaceCode.
                                Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|response.teloOdpovedi[{o}].evidovanaUznanaPece[{e}]|{DateTime.Now.ToString("o")}|{ev.datumProvedeni.ToString("o")}|{ev.iczPoskytovatele}|{GetLokalizaceCode(ev.lokalizace)}|{ev.mnozstvi}");
                            }
                        }
                    }
                }
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-ProcessRequestInternal|{DateTime.Now.ToString("o")}|{response}");
                return response;
            } catch (Exception ex) {
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|Ex|{DateTime.Now.ToString("o")}|{ex}");
                throw;
            }
        }

        /// <summary>
        /// Builds a location code by concatenating the quadrant code and the tooth code, each by
        /// its XML name, with no separator. For example, quadrant name "2" and tooth name "5" give
        /// "25". A null location returns null, which string interpolation writes as empty.
        /// </summary>
        private static string GetLokalizaceCode(ECommunicationServer.Services.OvereniPoskytnutePeceWebReference.lokalizaceTyp lok) {
            return lok==null ? null : $"{GetXmlEnum(lok.kodKvadrantu)}{GetXmlEnum(lok.kodZubu)}";
        }

        /// <summary>
        /// Returns the XmlEnumAttribute name of an enum value by reflecting on the member whose
        /// name equals value.ToString(). If ToString gives no single member name, as for a flags
        /// combination or an undefined number, or if the member has no attribute, the plain
        /// ToString text is returned. A null value throws on GetType.
        /// </summary>
        private static string GetXmlEnum(Enum value) {
            return value.GetType().GetMember(value.ToString()).FirstOrDefault()?.GetCustomAttribute<XmlEnumAttribute>()?.Name ?? value.ToString();
        }

        /// <summary>
        /// Same pair of switches as in the other wrappers, keyed on this type's name; data lines
        /// again use ssIntf's display name.
        /// </summary>
        static BooleanSwitch ssIntf = new BooleanSwitch(typeof(OvereniPoskytnutePeceB2BWebMethodWrapper).Name.ToLowerInvariant(), $"Protokoluje rozhranni {typeof(OvereniPoskytnutePeceB2BWebMethodWrapper)}", "1");
        static BooleanSwitch ssIntfData = new BooleanSwitch(typeof(OvereniPoskytnutePeceB2BWebMethodWrapper).Name.ToLowerInvariant() + "Data", $"Protokoluje data rozhranni {typeof(OvereniPoskytnutePeceB2BWebMethodWrapper)}", "1");
    }

    /// <summary>
    /// Wrapper to provide call of B2B web service to register patient of PZS.
    /// </summary>
    internal class RegistracePojistencePZSB2BWebMethodWrapper : WebMethodWrapper<ECommunicationServer.Services.RegistracePojistenceWebReference.RegistracePojistencePZSB2B, ECommunicationServer.Services.RegistracePojistenceWebReference.registracePojistenceTyp, ECommunicationServer.Services.RegistracePojistenceWebReference.registracePojistenceResponse> {
        /// <summary>
        /// Passes the patient registration service name to the base class.
        /// </summary>
        public RegistracePojistencePZSB2BWebMethodWrapper() : base("RegistracePojistencePZSB2B") { }

        /// <summary>
        /// Registers a patient with a provider and traces the list of specialty registrations that
        /// comes back, writing each field on its own line.
        /// </summary>
        protected override ECommunicationServer.Services.RegistracePojistenceWebReference.registracePojistenceResponse ProcessRequestInternal(ECommunicationServer.Services.RegistracePojistenceWebReference.RegistracePojistencePZSB2B service, ECommunicationServer.Services.RegistracePojistenceWebReference.registracePojistenceTyp request) {
            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+ProcessRequestInternal|{DateTime.Now.ToString("o")}|{service.Url}|{request}");
            Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|request|{DateTime.Now.ToString("o")}|{request.cisloPojistence}|{request.kDatu}|{request.kDatuSpecified}");
            foreach (var cert in service.ClientCertificates) {
                Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|service.clientCert|{DateTime.Now.ToString("o")}|{cert.GetSerialNumberString()}|{cert.GetCertHashString()}|{cert.Subject}");
            }
            try {
                var response = service.process(request);
                // Header fields of this response are logged on separate tagged lines, unlike the
                // single header line used by the other wrappers.
                Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|response|{DateTime.Now.ToString("o")}|{response.stavVyrizeniPozadavku}");
                Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|response.idZpravy|{DateTime.Now.ToString("o")}|{response.idZpravy}");
                Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|response.cisloPojistence|{DateTime.Now.ToString("o")}|{response.cisloPojistence}");
                // A null list logs nothing. Dates in the list are interpolated as they are, not in
                // the "o" format used for the timestamps.
                if (response.seznamOdbornosti != null) {
                    for (int s = 0; s < response.seznamOdbornosti.Length; s++) {
                        Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|response.seznamOdbornosti[{s}].ICZ|{DateTime.Now.ToString("o")}|{response.seznamOdbornosti[s].ICZ}");
                        Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|response.seznamOdbornosti[{s}].ICP|{DateTime.Now.ToString("o")}|{response.seznamOdbornosti[s].ICP}");
                        Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|response.seznamOdbornosti[{s}].nazevICP|{DateTime.Now.ToString("o")}|{response.seznamOdbornosti[s].nazevICP}");
                        Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|response.seznamOdbornosti[{s}].nazevSZZ|{DateTime.Now.ToString("o")}|{response.seznamOdbornosti[s].nazevSZZ}");
                        // zdravotniPojistovna and odbornost are optional; a missing one is logged empty.
                        Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|response.seznamOdbornosti[{s}].zdravotniPojistovna|{DateTime.Now.ToString("o")}|{response.seznamOdbornosti[s].zdravotniPojistovna?.kod}|{response.seznamOdbornosti[s].zdravotniPojistovna?.zkratka}");
                        Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|response.seznamOdbornosti[{s}].odbornost|{DateTime.Now.ToString("o")}|{response.seznamOdbornosti[s].odbornost?.kod}|{response.seznamOdbornosti[s].odbornost?.nazev}");
                        Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|response.seznamOdbornosti[{s}].datumRegistrace|{DateTime.Now.ToString("o")}|{response.seznamOdbornosti[s].datumRegistrace}");
                        Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|response.seznamOdbornosti[{s}].datumZahajeni|{DateTime.Now.ToString("o")}|{response.seznamOdbornosti[s].datumZahajeni}");
                        Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|response.seznamOdbornosti[{s}].datumUkonceni|{DateTime.Now.ToString("o")}|{response.seznamOdbornosti[s].datumUkonceni}");

                    }
                }
                // Exit line, written only after every list entry has been logged.
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-ProcessRequestInternal|{DateTime.Now.ToString("o")}|{response}");
                return response;
            } catch (Exception ex) {
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|Ex|{DateTime.Now.ToString("o")}|{ex}");
                throw;
            }
        }

        /// <summary>
        /// Switch pair for this wrapper; the names follow the same lowercase-plus-"Data" rule as
        /// above.
        /// </summary>
        static BooleanSwitch ssIntf = new BooleanSwitch(typeof(RegistracePojistencePZSB2BWebMethodWrapper).Name.ToLowerInvariant(), $"Protokoluje rozhranni {typeof(RegistracePojistencePZSB2BWebMethodWrapper)}", "1");
        static BooleanSwitch ssIntfData = new BooleanSwitch(typeof(RegistracePojistencePZSB2BWebMethodWrapper).Name.ToLowerInvariant()+"Data", $"Protokoluje data rozhranni {typeof(RegistracePojistencePZSB2BWebMethodWrapper)}", "1");
    }

    /// <summary>
    /// Wrapper to provide call of B2B web service to obtain patient coverage.
    /// </summary>
    internal class stavPojisteniB2BWebMethodWrapper : WebMethodWrapper<ECommunicationServer.Services.StavPojisteniWebReference.ESB_stavPojisteniB2B_Service, ECommunicationServer.Services.StavPojisteniWebReference.stavPojisteniB2B, ECommunicationServer.Services.StavPojisteniWebReference.stavPojisteniB2BOdpoved> {
        /// <summary>
        /// Passes the coverage status service name to the base class.
        /// </summary>
        public stavPojisteniB2BWebMethodWrapper() : base("stavPojisteniB2B") { }

        protected override ECommunicationServer.Services.StavPojisteniWebReference.stavPojisteniB2BOdpoved ProcessRequestInternal(ECommunicationServer.Services.StavPojisteniWebReference.ESB_stavPojisteniB2B_Service service, ECommunicationServer.Services.StavPojisteniWebReference.stavPojisteniB2B request) {
            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+ProcessRequestInternal|{DateTime.Now.ToString("o")}|{service.Url}|{request}");
            // Besides the number and date, this request logs prijmeni; unlike the other request
            // lines, it has no Specified flag.
            Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|request|{DateTime.Now.ToString("o")}|{request.cisloPojistence}|{request.kDatu}|{request.prijmeni}");
            foreach (var cert in service.ClientCertificates) {
                Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|service.clientCert|{DateTime.Now.ToString("o")}|{cert.GetSerialNumberString()}|{cert.GetCertHashString()}|{cert.Subject}");
            }
            try {
                // Same blocking process call as the other wrappers; failures go to the catch
                // below.
                var response = service.process(request);
                Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|response|{DateTime.Now.ToString("o")}|{response.stavVyrizeniPozadavku}");
                // The coverage fields are written only when stavPojisteni is set; otherwise only
                // the stavVyrizeniPozadavku line above appears for the response.
                if (response.stavPojisteni != null) {
                    Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|response.stavVyrizeniPozadavku|{DateTime.Now.ToString("o")}|{response.stavPojisteni.kodPojistovny}|{response.stavPojisteni.nazevPojistovny}|{response.stavPojisteni.pojisteniKod}|{response.stavPojisteni.stav}");
                }
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-ProcessRequestInternal|{DateTime.Now.ToString("o")}|{response}");
                return response;
            } catch (Exception ex) {
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|Ex|{DateTime.Now.ToString("o")}|{ex}");
                throw;
            }
        }

        /// <summary>
        /// Switch pair for this wrapper, built the same way as in the other classes.
        /// </summary>
        static BooleanSwitch ssIntf = new BooleanSwitch(typeof(stavPojisteniB2BWebMethodWrapper).Name.ToLowerInvariant(), $"Protokoluje rozhranni {typeof(stavPojisteniB2BWebMethodWrapper)}", "1");
        static BooleanSwitch ssIntfData = new BooleanSwitch(typeof(stavPojisteniB2BWebMethodWrapper).Name.ToLowerInvariant() + "Data", $"Protokoluje data rozhranni {typeof(stavPojisteniB2BWebMethodWrapper)}", "1");
    }

    /// <summary>
    /// Wrapper to provide call of B2B web service to obtain contract status.
    /// </summary>
    internal class stavSmlouvyICPICPPB2BWebMethodWrapper : WebMethodWrapper<ECommunicationServer.Services.StavSmlouvyWebReference.stavSmlouvyICPICPPB2B, ECommunicationServer.Services.StavSmlouvyWebReference.stavSmlouvyICPICPPB2BZadost, ECommunicationServer.Services.StavSmlouvyWebReference.stavSmlouvyICPICPPB2BOdpoved> {
        /// <summary>
        /// Passes the contract status service name to the base class.
        /// </summary>
        public stavSmlouvyICPICPPB2BWebMethodWrapper() : base("stavSmlouvyICPICPPB2B") { }

        /// <summary>
        /// Checks contract status for a provider identifier at a date and traces the contract block
        /// of the answer.
        /// </summary>
        protected override ECommunicationServer.Services.StavSmlouvyWebReference.stavSmlouvyICPICPPB2BOdpoved ProcessRequestInternal(ECommunicationServer.Services.StavSmlouvyWebReference.stavSmlouvyICPICPPB2B service, ECommunicationServer.Services.StavSmlouvyWebReference.stavSmlouvyICPICPPB2BZadost request) {
            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+ProcessRequestInternal|{DateTime.Now.ToString("o")}|{service.Url}|{request}");
            // The request is logged only by ICP_ICPP and kDatu.
            Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|request|{DateTime.Now.ToString("o")}|{request.ICP_ICPP}|{request.kDatu}");
            foreach (var cert in service.ClientCertificates) {
                Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|service.clientCert|{DateTime.Now.ToString("o")}|{cert.GetSerialNumberString()}|{cert.GetCertHashString()}|{cert.Subject}");
            }
            try {
                var response = service.process(request);
                Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|response|{DateTime.Now.ToString("o")}|{response.stavVyrizeniPozadavku}");
                // When present, the whole contract block goes on one line in a fixed field order,
                // and null fields interpolate as empty, so the column positions stay stable.
                if (response.stavSmlouvyPZP != null) {
                    Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|response.stavSmlouvyPZP|{DateTime.Now.ToString("o")}|{response.stavSmlouvyPZP.datumDo}|{response.stavSmlouvyPZP.datumOd}|{response.stavSmlouvyPZP.ICP}|{response.stavSmlouvyPZP.misto}|{response.stavSmlouvyPZP.nazevP}|{response.stavSmlouvyPZP.nazevZZ}|{response.stavSmlouvyPZP.odbornost}|{response.stavSmlouvyPZP.prijmeniJmeno}|{response.stavSmlouvyPZP.psc}|{response.stavSmlouvyPZP.ulice}");
                }
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-ProcessRequestInternal|{DateTime.Now.ToString("o")}|{response}");
                return response;
            } catch (Exception ex) {
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|Ex|{DateTime.Now.ToString("o")}|{ex}");
                throw;
            }
        }

        /// <summary>
        /// Switch pair for this wrapper, built the same way as in the other classes.
        /// </summary>
        static BooleanSwitch ssIntf = new BooleanSwitch(typeof(stavSmlouvyICPICPPB2BWebMethodWrapper).Name.ToLowerInvariant(), $"Protokoluje rozhranni {typeof(stavSmlouvyICPICPPB2BWebMethodWrapper)}", "1");
        static BooleanSwitch ssIntfData = new BooleanSwitch(typeof(stavSmlouvyICPICPPB2BWebMethodWrapper).Name.ToLowerInvariant() + "Data", $"Protokoluje data rozhranni {typeof(stavSmlouvyICPICPPB2BWebMethodWrapper)}", "1");
    }

    /// <summary>
    /// Wrapper to provide call of B2B web service to obtain information about the B2B account.
    /// </summary>
    internal class ZiskejInfoOUctuB2BWebMethodWrapper : WebMethodWrapper<ECommunicationServer.Services.ZiskejInfoOUctuWebReference.ZiskejInfoOUctuB2B, ECommunicationServer.Services.ZiskejInfoOUctuWebReference.ZiskejInfoOUctuB2BPozadavekTyp, ECommunicationServer.Services.ZiskejInfoOUctuWebReference.ZiskejInfoOUctuB2BOdpovedTyp> {
        /// <summary>
        /// Passes the account information service name to the base class.
        /// </summary>
        public ZiskejInfoOUctuB2BWebMethodWrapper() : base("ZiskejInfoOUctuB2B") { }

        protected override ECommunicationServer.Services.ZiskejInfoOUctuWebReference.ZiskejInfoOUctuB2BOdpovedTyp ProcessRequestInternal(ECommunicationServer.Services.ZiskejInfoOUctuWebReference.ZiskejInfoOUctuB2B service, ECommunicationServer.Services.ZiskejInfoOUctuWebReference.ZiskejInfoOUctuB2BPozadavekTyp request) {
            // No separate request data line is written for this service; the request appears only
            // through its ToString in this entry line.
            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+ProcessRequestInternal|{DateTime.Now.ToString("o")}|{service.Url}|{request}");
            foreach (var cert in service.ClientCertificates) {
                Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|service.clientCert|{DateTime.Now.ToString("o")}|{cert.GetSerialNumberString()}|{cert.GetCertHashString()}|{cert.Subject}");
            }
            try {
                var response = service.process(request);
                // For certifikat only the length is logged, 0 when it is null, and never its
                // content; the other account fields share one line.
                Trace.WriteLineIf(ssIntfData.Enabled, $"[{ssIntf.DisplayName}]|response|{DateTime.Now.ToString("o")}|{response.nazevUctu}|{response.typSubjektu}|{response.identifikatorSubjektu}|{response.stav}|{response.protokol}|{response.certifikat?.Length ?? 0}");
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-ProcessRequestInternal|{DateTime.Now.ToString("o")}|{response}");
                return response;
            } catch (Exception ex) {
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|Ex|{DateTime.Now.ToString("o")}|{ex}");
                // Rethrows unchanged after tracing, as in every other wrapper here.
                throw;
            }
        }

        /// <summary>
        /// Switch pair for this wrapper, built the same way as in the other classes.
        /// </summary>
        static BooleanSwitch ssIntf = new BooleanSwitch(typeof(ZiskejInfoOUctuB2BWebMethodWrapper).Name.ToLowerInvariant(), $"Protokoluje rozhranni {typeof(ZiskejInfoOUctuB2BWebMethodWrapper)}", "1");
        static BooleanSwitch ssIntfData = new BooleanSwitch(typeof(ZiskejInfoOUctuB2BWebMethodWrapper).Name.ToLowerInvariant() + "Data", $"Protokoluje data rozhranni {typeof(ZiskejInfoOUctuB2BWebMethodWrapper)}", "1");
    }
}
