<?xml version="1.0" encoding="utf-8"?>
<!-- The Excel import's master topic for sheets imported as snippets: a heading and one snippet
     block per sheet written (urn:common PopWorksheets). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:ss="urn:schemas-microsoft-com:office:spreadsheet"
    xmlns:importer="urn:importer" xmlns:common="urn:common"
    xmlns:TorbeTra="http://www.torbetra.example/Schemas/TorbeTra.xsd"
    exclude-result-prefixes="ss importer common">
  <xsl:output method="xml" encoding="utf-8" indent="yes"/>

  <xsl:template match="/">
    <html>
      <head>
        <title><xsl:value-of select="common:get_CurrentTopicTitle()"/></title>
      </head>
      <body>
        <h1><xsl:value-of select="common:get_CurrentTopicTitle()"/></h1>
        <xsl:for-each select="common:PopWorksheets()">
          <TorbeTra:snippetBlock src="{.}"/>
        </xsl:for-each>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
