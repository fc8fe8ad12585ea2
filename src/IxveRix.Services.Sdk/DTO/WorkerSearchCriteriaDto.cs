/*
 * Three arrays of WorkerSearchConditionDto, for plain, And and Or conditions; each is null until
 * set.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class WorkerSearchCriteriaDto
    {
        public WorkerSearchConditionDto[] Conditions { get; set; }

        public WorkerSearchConditionDto[] AndConditions { get; set; }

        public WorkerSearchConditionDto[] OrConditions { get; set; }
    }
}
