<?xml version="1.0" encoding="utf-8"?>
<!--
  The body of a Zendesk article from a topic: the topic's body as plain HTML (elements without
  namespace, product elements unwrapped, product attributes dropped). Every href and src is handed
  to the extension object bound to urn:zft: Register(link) sees it first (false drops the
  attribute), PatchUrl(link) gives the address written; the stylesheets the head links are handed
  to Register too (and not written). A concept marker (an element named
  concept with a term list "a;b") goes to RegisterConcept and is not written. Unless the
  parameter preserveunsafehtml is true, script elements and on... event attributes are dropped.
-->
<xsl:stylesheet version="1.0"
                xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
                xmlns:zft="urn:zft"
                exclude-result-prefixes="zft">
  <xsl:output method="xml" omit-xml-declaration="yes" encoding="utf-8" indent="no"/>

  <xsl:param name="preserveunsafehtml" select="false()"/>

  <xsl:template match="/">
    <html>
      <xsl:for-each select="(//*[local-name()='head'])[1]/*[local-name()='link']/@href">
        <xsl:if test="zft:Register(string(.))"/>
      </xsl:for-each>
      <body>
        <xsl:apply-templates select="(//*[local-name()='body'])[1]/node()"/>
      </body>
    </html>
  </xsl:template>

  <xsl:template match="*[namespace-uri()='' or namespace-uri()='http://www.w3.org/1999/xhtml']">
    <xsl:if test="$preserveunsafehtml or local-name()!='script'">
      <xsl:element name="{local-name()}">
        <xsl:apply-templates select="@*|node()"/>
      </xsl:element>
    </xsl:if>
  </xsl:template>

  <xsl:template match="*[local-name()='concept' and namespace-uri()!='' and namespace-uri()!='http://www.w3.org/1999/xhtml']" priority="1">
    <xsl:if test="zft:RegisterConcept(string(@term))"/>
  </xsl:template>

  <xsl:template match="*">
    <xsl:apply-templates select="node()"/>
  </xsl:template>

  <xsl:template match="@href|@src" priority="1">
    <xsl:if test="zft:Register(string(.))">
      <xsl:attribute name="{local-name()}">
        <xsl:value-of select="zft:PatchUrl(string(.))"/>
      </xsl:attribute>
    </xsl:if>
  </xsl:template>

  <xsl:template match="@*[namespace-uri()='']">
    <xsl:if test="$preserveunsafehtml or not(starts-with(translate(local-name(), 'ON', 'on'), 'on'))">
      <xsl:attribute name="{local-name()}">
        <xsl:value-of select="."/>
      </xsl:attribute>
    </xsl:if>
  </xsl:template>

  <xsl:template match="@*"/>

  <xsl:template match="text()|comment()">
    <xsl:copy/>
  </xsl:template>
</xsl:stylesheet>
