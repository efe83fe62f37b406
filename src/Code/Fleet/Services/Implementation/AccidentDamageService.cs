/*
 * Sends accident-damage requests through IServices, one route per section, each with a Post that
 * sends the whole model and a Get that reads by a booking key. Every read goes through Get, which
 * picks the key by reflection: a model type with a BookingId property is read by that value, any
 * other by Id.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class AccidentDamageService : IAccidentDamageService
    {
        private readonly IServices _apiServices;

        public AccidentDamageService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        // The booking a request is about: its BookingId where it has one, else its Id.
        private static object BookingOf(BaseModel model) => model.GetType().GetProperty("BookingId")?.GetValue(model) ?? model.Id;

        /// <summary>
        /// Page and action names come from the model, so callers set them before reading. An int
        /// BookingId of 0 is still sent, because a boxed 0 is not null; only a missing property or
        /// a null value falls back to Id.
        /// </summary>
        private Task<IResult<T>> Get<T>(string route, BaseModel model) => _apiServices.GetResult<T>(route, model.PageName, model.ActionName, BookingOf(model));

        /// <summary>
        /// Posts send the whole model as the body to the same route the matching Get reads, e.g.
        /// the Scene route for both scene methods.
        /// </summary>
        public Task<IResult<T>> PostAccidentScenceDetails<T>(BaseModel accidentDamageDetailsRequestModel) => _apiServices.Post<T>(ApiConstants.AccidentDamage.Scene, accidentDamageDetailsRequestModel);
        public Task<IResult<T>> GetAccidentSceneAndDamageDetail<T>(BaseModel baseModel) => Get<T>(ApiConstants.AccidentDamage.Scene, baseModel);
        public Task<IResult<T>> GetAccidentQuestions<T>(BaseModel accidentQuestionnaireRequestModel) => Get<T>(ApiConstants.AccidentDamage.Questions, accidentQuestionnaireRequestModel);
        public Task<IResult<T>> PostAccidentQuestions<T>(BaseModel sendAccidentQuestionnaireRequestModel) => _apiServices.Post<T>(ApiConstants.AccidentDamage.Questions, sendAccidentQuestionnaireRequestModel);
        public Task<IResult<T>> GetAccidentReasonDamageType<T>(BaseModel baseModel) => Get<T>(ApiConstants.AccidentDamage.Reason, baseModel);
        public Task<IResult<T>> PostAccidentReasonDamageType<T>(BaseModel accidentReasonAndDamageTypeModel) => _apiServices.Post<T>(ApiConstants.AccidentDamage.Reason, accidentReasonAndDamageTypeModel);
        public Task<IResult<T>> GetAccidentPoliceReport<T>(BaseModel baseModel) => Get<T>(ApiConstants.AccidentDamage.PoliceReport, baseModel);
        public Task<IResult<T>> PostAccidentPoliceReport<T>(BaseModel accidentPoliceReportModel) => _apiServices.Post<T>(ApiConstants.AccidentDamage.PoliceReport, accidentPoliceReportModel);
        public Task<IResult<T>> GetAccidentOtherPartyDetails<T>(BaseModel otherPartyDetailsRequestModel) => Get<T>(ApiConstants.AccidentDamage.OtherParty, otherPartyDetailsRequestModel);
        public Task<IResult<T>> PostAccidentOtherPartyDetails<T>(BaseModel otherPartyDetailsModel) => _apiServices.Post<T>(ApiConstants.AccidentDamage.OtherParty, otherPartyDetailsModel);
    }
}
