/*
 * Relays a file between users through a channel managed by FileStreamApplicationService.
 * BeginFileTransfer opens a channel for a receiver and returns its id. Transfer posts the sender's
 * bytes into that channel, and GetFile streams them out to whoever presents the channel id and its
 * token. GetTransferInfo presents a channel's details, and CancelTransfer cancels it. Each
 * endpoint that changes channel state calls IUnitOfWork.SaveChanges after the service call, so the
 * change is committed in the same request.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Application.FileStreaming;
using Tallarel.Helpdesk.FileStreaming;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModels.Resources.Files;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using NSwag.Annotations;
using FileStream = Tallarel.Helpdesk.RestModels.Resources.Files.FileStream;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    [RoutePrefix("file-stream")]
    public class FileStreamController : ApiController
    {
        private readonly FileStreamApplicationService _fileStreamApplicationService;
        private readonly IPresenter<FileStreamChannel, FileStreamInfo> _fileStreamChannelPresenter;
        private readonly IUnitOfWork _unitOfWork;

        public FileStreamController(
            FileStreamApplicationService fileStreamApplicationService,
            IPresenter<FileStreamChannel, FileStreamInfo> fileStreamChannelPresenter,
            IUnitOfWork unitOfWork)
        {
            _fileStreamApplicationService = fileStreamApplicationService;
            _fileStreamChannelPresenter = fileStreamChannelPresenter;
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Begins file transfer to the receiver
        /// </summary>
        /// <returns>File stream channel unique id.</returns>
        [HttpPost]
        [Route("")]
        [TallarelAuthorize(UserRoleHd.Agent, UserRoleHd.Admin, UserRoleHd.EndUser)]
        [SwaggerResponse(HttpStatusCode.Created, typeof(GetItem<Guid>))]
        public IHttpActionResult BeginFileTransfer([FromBody]NewFileStream model)
        {
            // The new channel is saved before its id is returned in the 201 body.
            var channelId = _fileStreamApplicationService.BeginTransferTo(model.ReceiverId, model.File, model.Size);
            _unitOfWork.SaveChanges();

            return Content(HttpStatusCode.Created, new GetItem<Guid>{ Id = channelId });
        }

        /// <summary>
        /// Cancels file transfer.
        /// </summary>
        [HttpPost]
        [Route("{id}/cancel")]
        [TallarelAuthorize(UserRoleHd.Agent, UserRoleHd.Admin, UserRoleHd.EndUser)]
        [SwaggerResponse(HttpStatusCode.OK, null)]
        public IHttpActionResult CancelTransfer([FromUri]GetItem<Guid> model)
        {
            _fileStreamApplicationService.Cancel(model.Id);
            _unitOfWork.SaveChanges();
            return StatusCode(HttpStatusCode.OK);
        }

        /// <summary>
        /// Gets a requested file by the receiver. Blocking operation that 
        /// can return result only after transfer is started (after sender started to send).
        /// </summary>
        [HttpGet]
        [Route("{id}/{token}/{fileName}")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(byte[]))]
        public IHttpActionResult GetFile([FromUri] FileStream model)
        {
            try
            {
                // This route carries no role attribute; the channel is looked up by id together
                // with the token segment, and the fileName segment is not read in this method.
                var channel = _fileStreamApplicationService.GetFileStreamChannel(model.Id, model.Token);
                // StreamContent reads the service's stream while the response is written, not
                // here.
                var contentStream = new StreamContent(_fileStreamApplicationService.GetStream(channel));
                contentStream.Headers.Add("Content-type", "application/octet-stream");
                // The download name comes from the channel, not from the URL segment.
                contentStream.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment") {FileName = channel.Name};

                var response = Request.CreateResponse(HttpStatusCode.OK);
                response.Content = contentStream;
                return ResponseMessage(response);
            }
            catch (ObjectAlreadyUsedException)
            {
                // An ObjectAlreadyUsedException from the lookup or stream acquisition becomes 204
                // with no body; other exceptions propagate.
                return StatusCode(HttpStatusCode.NoContent);
            }
        }

        /// <summary>
        /// Gets file for transfer.
        /// </summary>
        [HttpGet]
        [Route("{id}/info")]
        [TallarelAuthorize(UserRoleHd.Agent, UserRoleHd.Admin, UserRoleHd.EndUser)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(FileStreamInfo))]
        public IHttpActionResult GetTransferInfo([FromUri] GetItem<Guid> model)
        {
            // The lookup uses the id alone, unlike GetFile, and access here is governed by the
            // role attribute.
            var channel = _fileStreamApplicationService.GetFileStreamChannel(model.Id);
            var presentedChannel = _fileStreamChannelPresenter.Present(channel);
            return Ok(presentedChannel);
        }

        /// <summary>
        /// Sends file to receiver. Blocking operation that can return result 
        /// only after the transfer is finished. 
        /// </summary>
        [HttpPost]
        [Route("{id}")]
        [TallarelAuthorize(UserRoleHd.Agent, UserRoleHd.Admin, UserRoleHd.EndUser)]
        [SwaggerResponse(HttpStatusCode.OK, null)]
        public IHttpActionResult Transfer([FromUri]GetItem<Guid> model)
        {
            try
            {
                // The whole request body is buffered in memory synchronously, and the cast
                // requires the request content to be StreamContent.
                var stream = new MemoryStream();
                ((StreamContent)Request.Content).CopyToAsync(stream).Wait();
                // Rewinds after the copy, which leaves the position at the end; without this the
                // service would read no bytes.
                stream.Position = 0L;
             
                var result = _fileStreamApplicationService.Transfer(model.Id, stream);
                
                // Only these two results get the non-standard statuses 498 and 499; any other
                // result falls through to 200.
                switch (result)
                {
                    case TransferResult.TransferTimeout:
                        return StatusCode((HttpStatusCode)498);
                    case TransferResult.NoTransferPerformed:
                        return StatusCode((HttpStatusCode)499);
                }
            }
            finally
            {
                // Runs even when the copy or transfer throws, so state changed by the service is
                // saved before the exception propagates.
                _unitOfWork.SaveChanges();
            }
           
            return StatusCode(HttpStatusCode.OK);
        }
    }
}
