/*
 * Auditable operator record keyed by a Guid. It holds the operator's company Guid and name, a
 * token, personal and address fields, country and industry ids as longs, and a CloudLogin string.
 */
using System;
using IxveRix.Services.Sdk.DTO.EARfit.Base;

namespace IxveRix.Services.Sdk.DTO.EARfit
{
    public sealed class OperatorDto : AuditableDto<Guid>
    {
        public Guid CompanyGuid { get; set; }

        public string Token { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// CountryId and IndustryId are longs rather than Guids, so they follow a separate id
        /// scheme from CompanyGuid.
        /// </summary>
        public long CountryId { get; set; }

        public string CompanyName { get; set; }

        public long IndustryId { get; set; }

        public string Address { get; set; }

        public string City { get; set; }

        public string StateProvince { get; set; }

        public string PostalCode { get; set; }

        public string PhoneNumber { get; set; }

        public string CloudLogin { get; set; }
    }
}
