/*
 * Posts the user's birth date for purchases, formatted as a date string, and pairs the call with a
 * PurchaseRegisterBirthDateResponse.
 */
using System;
using System.Collections.Generic;

public class PurchaseRegisterBirthDateRequest : ServerRequest
{
    private DateTime birthDate;

    public PurchaseRegisterBirthDateRequest(DateTime birthDate) => this.birthDate = birthDate;

    /// <summary>
    /// This path has no leading slash, unlike "/purchase" and the others here.
    /// </summary>
    public override string RequestPath => "purchase/register_birth_date";

    public override MethodType MethodType => MethodType.POST;

    /// <summary>
    /// The custom format keeps only a four-digit year, a two-digit month and a two-digit day,
    /// joined by hyphens. Any time part of the DateTime is dropped.
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary() => new Dictionary<string, object>
    {
        {
            ValueKey.BirthDate,
            this.birthDate.ToString ("yyyy-MM-dd")
        }
    };

    public override ServerResponse CreateResponse() => new PurchaseRegisterBirthDateResponse();

    private class ValueKey
    {
        public static readonly string BirthDate = "birth_date";
    }
}
