/*
 * Reads rows from a PostgreSQL source database through Dapper and maps them onto read-model
 * classes, one query per method, all on the connection given to the constructor. Most methods load
 * everything into a list. The ticket, attachment and chat-message readers pass buffered: false, so
 * rows stream from the open reader as the caller enumerates. With Npgsql, that enumeration must
 * finish before another query runs on the same connection. Each query orders by a key column so
 * rows come back in a predictable order.
 */
using Tallarel.Helpdesk.InitialMigration.ReadModel;
using Dapper;
using Npgsql;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.InitialMigration.DataAccess {
    public class ReadModelContext {

        /// <summary>
        /// Supplied by the caller, which keeps ownership: this class never opens, closes or
        /// disposes it.
        /// </summary>
        NpgsqlConnection _connection;

        public ReadModelContext(NpgsqlConnection connection) {
            _connection = connection;
        }

        /// <summary>
        /// For items whose type has the fixed buildin id, seven field definitions of that type are
        /// joined, and each field's id is used as a key into the item's JSON values. The text found
        /// there is parsed again as JSON and its 'V' member is read. Example: if values is
        /// {"12":{"V":"x"}} and the email field's id is 12, -&gt;&gt;'12' yields {"V":"x"} and
        /// -&gt;&gt;'V' yields x as Email. A missing key gives NULL. Because the joins are inner, a
        /// type lacking any of the seven fields yields no users. The doubled braces produce single
        /// braces in the interpolated string.
        /// </summary>
        public List<FaUser> GetFaUserList() {

            return _connection.Query<FaUser>(
                $@"SELECT
                                fai.id AS Id,
                                fai.name As UserName,
                                (fai.values::json->>fa_access.id::text)::json->>'V' AS AccessRights,
                                (fai.values::json->>fa_type.id::text)::json->>'V' AS Role,
                                (fai.values::json->>fa_realname.id::text)::json->>'V' AS FullName,
                                (fai.values::json->>fa_email.id::text)::json->>'V' AS Email,
                                (fai.values::json->>fa_enabled.id::text)::json->>'V' AS IsEnabled,
                                (fai.values::json->>fa_activated.id::text)::json->>'V' AS IsActive,
                                (fai.values::json->>fa_deleted.id::text)::json->>'V' AS IsDeleted
                            FROM faitems AS fai
                                INNER JOIN fatypes fat ON fat.id = fai.typeid AND fat.buildin = '{{4056F56B-82E1-4116-824B-C75FDE1AE546}}'
                                INNER JOIN fafields fa_access ON fat.id = fa_access.typeid AND fa_access.buildin = '{{63033A14-8B36-4ACF-9824-0CFCFAB15D73}}'
                                INNER JOIN fafields fa_type ON fat.id = fa_type.typeid AND fa_type.buildin = '{{694347DA-978E-42EE-854F-12CF8F4D803B}}'
                                INNER JOIN fafields fa_realname ON fat.id = fa_realname.typeid AND fa_realname.buildin = '{{A7D5453F-4928-4E0C-A73A-E2EC1700F273}}'
                                INNER JOIN fafields fa_activated ON fat.id = fa_activated.typeid AND fa_activated.buildin = '{{E51D6B12-0B22-4AF9-B264-4224314E7405}}'
                                INNER JOIN fafields fa_enabled ON fat.id = fa_enabled.typeid AND fa_enabled.buildin = '{{DFF10424-96C9-4AC0-A04B-C13409327216}}'
                                INNER JOIN fafields fa_email ON fat.id = fa_email.typeid AND fa_email.buildin = '{{76E56592-7A8B-4111-9B02-D262FF701601}}'
                                INNER JOIN fafields fa_deleted ON fat.id = fa_deleted.typeid AND fa_deleted.buildin = '{{F042330D-5BF4-45B6-AFEB-F0A85F9C7992}}'
                            ORDER BY Id"
                ).ToList();
        }

        public List<HdDictionary> GetHdDictionaryList() {

            return _connection.Query<HdDictionary>(
                "SELECT * FROM hddictionary ORDER BY hddictionaryitemid"
            ).ToList();
        }

        public List<HdArticle> GetHdArticleList() {

            return _connection.Query<HdArticle>(
                "SELECT * FROM hdarticle ORDER BY hdarticleid"
            ).ToList();
        }

        /// <summary>
        /// Returns a lazy sequence, so the query runs as enumeration proceeds and nothing is cached
        /// for a second pass.
        /// </summary>
        public IEnumerable<HdTicket> GetHdTicketEnumerable() {

            return _connection.Query<HdTicket>(
                "SELECT * FROM hdticket ORDER BY hdticketid",
                buffered: false
            );
        }

        /// <summary>
        /// Skips rows whose hdattachmenttype is 2, and also rows where it is NULL, since &lt;&gt;
        /// against NULL is not true.
        /// </summary>
        public IEnumerable<HdAttachment> GetHdAttachmentEnumerable() {

            return _connection.Query<HdAttachment>(
                "SELECT * FROM hdattachment WHERE hdattachmenttype <> 2 ORDER BY hdattachmentid",
                buffered: false
            );
        }

        /// <summary>
        /// The ticket id is bound as a parameter rather than concatenated into the SQL. A ticket
        /// with no log rows gives an empty list.
        /// </summary>
        public List<HdTicketActivityLog> GetHdTicketActivityLogList(
            int hdTicketId
        ) {

            return _connection.Query<HdTicketActivityLog>(
                "SELECT * FROM hdticketactivitylog " +
                "WHERE hdticketid = @ticketId " +
                "ORDER BY hdticketactivitylogid",
                new { ticketId = hdTicketId }
            ).ToList();
        }

        public List<Company> GetCompanyList() {

            return _connection.Query<Company>(
                "SELECT * FROM companies ORDER BY companyid"
            ).ToList();
        }

        public List<HdCategoryUser> GetHdCategoryUserList() {

            return _connection.Query<HdCategoryUser>(
                "SELECT * FROM hdcategoryusers ORDER BY id"
            ).ToList();
        }

        public IEnumerable<HdChatMsg> GetHdChatMessageEnumerable() {

            return _connection.Query<HdChatMsg>(
                "SELECT * FROM hdchatmsg ORDER BY hdchatmsgid",
                buffered: false
            );
        }

        public List<HdChatRoom> GetHdChatRoomList() {

            return _connection.Query<HdChatRoom>(
                "SELECT * FROM hdchatroom ORDER BY hdchatroomid"
            ).ToList();
        }

        public List<HdChatRoomMember> GetHdChatRoomMemberList() {

            return _connection.Query<HdChatRoomMember>(
                "SELECT * FROM hdchatroommembers ORDER BY hdchatroommembersid"
            ).ToList();
        }

        /// <summary>
        /// Ordered only by hduserid, so rows sharing a user id have no fixed order among
        /// themselves.
        /// </summary>
        public List<HdFriend> GetHdFriendList() {

            return _connection.Query<HdFriend>(
                "SELECT * FROM hdfriend ORDER BY hduserid"
            ).ToList();
        }
    }
}
