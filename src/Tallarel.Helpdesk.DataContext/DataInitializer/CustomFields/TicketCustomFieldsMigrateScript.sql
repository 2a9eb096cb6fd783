-- Run by CustomFieldDataInitializer after it made custom fields of the forms' older fields. A
-- ticket's older values (Tickets."CustomFields") are a JSON array of the fields of its form, each
-- with "name" and "value". A value whose name is the LegacyName of a field on the form of the
-- ticket's category goes into TicketCustomFields; the others stay in one internal comment on the
-- ticket, headed by @commentPrefix.
WITH "Legacy" AS (
    SELECT t."Id" AS "TicketId", t."Category_Id" AS "CategoryId", f."Ord", f."Item"->>'name' AS "Name", f."Item"->'value' AS "Value",
           CASE jsonb_typeof(f."Item"->'value')
               WHEN 'array' THEN (SELECT string_agg(e, ', ') FROM jsonb_array_elements_text(f."Item"->'value') e)
               ELSE f."Item"->>'value' END AS "Text"
    FROM helpdesk."Tickets" t
    CROSS JOIN LATERAL jsonb_array_elements(t."CustomFields"::jsonb) WITH ORDINALITY AS f("Item", "Ord")
    WHERE t."CustomFields" LIKE '[%'
), "Matched" AS (
    SELECT DISTINCT ON (l."TicketId", cf."Id") l."TicketId", l."Ord", cf."Id" AS "CustomFieldId", cf."Type", l."Value", l."Text"
    FROM "Legacy" l
    JOIN helpdesk."Categories" c ON c."Id" = l."CategoryId"
    JOIN helpdesk."CustomFieldFormItems" i ON i."CustomFieldFormId" = c."CustomFieldForm_Id"
    JOIN helpdesk."CustomFields" cf ON cf."Id" = i."CustomFieldId" AND cf."LegacyName" = l."Name"
    WHERE COALESCE(l."Text", '') <> ''
    ORDER BY l."TicketId", cf."Id", l."Ord"
), "Inserted" AS (
    -- Runs whether or not it is read. Types: 0 Text, 1 Select, 2 MultiSelect (a JSON list of the chosen items), 6 Date.
    INSERT INTO helpdesk."TicketCustomFields" ("Id", "Ticket_Id", "CustomField_Id", "TextValue", "DateTimeValue")
    SELECT uuid_generate_v4(), m."TicketId", m."CustomFieldId",
           CASE m."Type"
               WHEN 0 THEN m."Text"
               WHEN 1 THEN COALESCE(m."Value"->>0, m."Value"#>>'{}')
               WHEN 2 THEN CASE jsonb_typeof(m."Value")
                   WHEN 'array' THEN (SELECT '[' || string_agg(to_json(e)::text, ',') || ']' FROM jsonb_array_elements_text(m."Value") e)
                   ELSE '[' || to_json(m."Text")::text || ']' END
           END,
           CASE WHEN m."Type" = 6 AND m."Text" ~ '^\d{4}-\d{2}-\d{2}' THEN left(m."Text", 10)::timestamp END
    FROM "Matched" m
    ON CONFLICT ("Ticket_Id", "CustomField_Id") DO NOTHING
), "Unmatched" AS (
    SELECT l."TicketId", @commentPrefix || ':' || string_agg(E'\n' || COALESCE(l."Name", '') || ': ' || l."Text", '' ORDER BY l."Ord") AS "Content"
    FROM "Legacy" l
    WHERE COALESCE(l."Text", '') <> ''
      AND NOT EXISTS (SELECT 1 FROM "Matched" m WHERE m."TicketId" = l."TicketId" AND m."Ord" = l."Ord")
    GROUP BY l."TicketId"
)
-- Event type 7 CommentAdded, origin 4 Job; an internal comment does not touch the end user's date.
INSERT INTO helpdesk."TicketEvents" ("Id", "AffectsLastUpdateDateForEndUser", "CreationDate", "Type", "_originType", "Discriminator", "Ticket_Id",
    "TicketCommentAddedEvent_ByAdminOrAgent", "TicketCommentAddedEvent_IsInternal", "TicketCommentAddedEvent_Content", "TicketCommentAddedEvent_ContentSearchPhrases")
SELECT uuid_generate_v4(), false, now() AT TIME ZONE 'utc', 7, 4, 'TicketCommentAddedEvent', "TicketId", false, true,
       replace(replace(replace(replace("Content", '&', '&amp;'), '<', '&lt;'), '>', '&gt;'), E'\n', '<br>'), "Content"
FROM "Unmatched";
