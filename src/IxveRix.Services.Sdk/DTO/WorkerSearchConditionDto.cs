/*
 * One condition: a field name, an operator code and an array of values.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class WorkerSearchConditionDto
    {
        public string FieldName { get; set; }

        public string OperatorCode { get; set; }

        public string[] Values { get; set; }
    }
}
