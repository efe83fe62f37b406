/*
 * Accident report contract made of get and post pairs for scene and damage, the questionnaire,
 * reason and damage type, the police report and other-party details. Every member takes a
 * BaseModel and returns IResult<T>, with T chosen by the caller.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IAccidentDamageService : IService
    {
        /// <summary>
        /// The parameter is named as a details request model but is typed as BaseModel, so any
        /// subclass can be passed.
        /// </summary>
        Task<IResult<T>> PostAccidentScenceDetails<T>(BaseModel accidentDamageDetailsRequestModel);
        Task<IResult<T>> GetAccidentSceneAndDamageDetail<T>(BaseModel baseModel);
        Task<IResult<T>> GetAccidentQuestions<T>(BaseModel accidentQuestionnaireRequestModel);
        Task<IResult<T>> PostAccidentQuestions<T>(BaseModel sendAccidentQuestionnaireRequestModel);
        Task<IResult<T>> GetAccidentReasonDamageType<T>(BaseModel baseModel);
        Task<IResult<T>> PostAccidentReasonDamageType<T>(BaseModel accidentReasonAndDamageTypeModel);
        Task<IResult<T>> GetAccidentPoliceReport<T>(BaseModel baseModel);
        Task<IResult<T>> PostAccidentPoliceReport<T>(BaseModel accidentPoliceReportModel);
        Task<IResult<T>> GetAccidentOtherPartyDetails<T>(BaseModel otherPartyDetailsRequestModel);
        Task<IResult<T>> PostAccidentOtherPartyDetails<T>(BaseModel otherPartyDetailsModel);
    }
}
